/*
 * Formats a checklist id for display as the configured prefix followed by the id padded to six
 * digits.
 */
using System;
using DarkHelpers;
using Data;
using Data.Contexts;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services;

namespace Logic.SharedConverters;

public static class ChecklistNumberDisplay
{
    private static IAppSettings? _settings;

    private static IAppSettings GetSettings()
    {
        return _settings ??= DI.Resolve<IAppSettings>();
    }

    public static string Convert(int checklistId)
    {
        var prefix = GetSettings().ChecklistNumberPrefix.Value;
        // Example: id 42 gives the prefix then 000042; ids longer than six digits keep every
        // digit.
        return $"{prefix}{checklistId:000000}";
    }
}
