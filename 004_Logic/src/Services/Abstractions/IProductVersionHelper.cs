/*
 * Gives the current product version as text, or as a System.Version wrapped in a Result that can
 * fail.
 */
using FluentResults;
using Logic.Config;
using System;

namespace Logic.Services.Abstractions
{
    public interface IProductVersionHelper
    {
        string GetCurrentVersionString();
        Result<Version> GetCurrentVersion();
    }
}
