/*
 * Reads the informational version of the assembly that holds this class and parses the part before
 * any '+' into a Version, returning a failed Result when that part does not parse.
 */
using System;
using System.Reflection;
using FluentResults;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Implementations;

public class ProductVersionHelper : IProductVersionHelper
{
    public string GetCurrentVersionString()
    {
        // The null-forgiving operator means a missing attribute throws NullReferenceException here
        // instead of returning null.
        string? version = GetType().Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()!.InformationalVersion;

        return version;
    }

    public Result<Version> GetCurrentVersion()
    {
        string versionString = GetCurrentVersionString();

        //v reci 24.5.7042+f6eb09ba81721c33bc19547497db39f1cb77cd4e
        //tato verze informuje, ze by prislusny program mel aspon verzi 24.5.7042
        //nezalezi na commit hashi
        string[] normalSplit = versionString.Split('+');
        string normalVersion = normalSplit[0];

        if (!Version.TryParse(normalVersion, out Version? parsedVersion))
        {
            return Result.Fail("Failed to parse version string: " + versionString);
        }

        return parsedVersion;
    }
}
