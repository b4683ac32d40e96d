/*
 * Supplies the current time through a method, so callers can be given a substitute.
 */
using System;

namespace Logic.Services.Abstractions
{
    public interface IDateTimeProvider
    {
        DateTime Now();
    }
}
