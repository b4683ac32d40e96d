/*
 * Central set of application settings, each an AppSetting property whose storage key is its
 * property name. Construction collects those properties by reflection into one list that Load and
 * Save hand whole to the settings store; Load then runs the caller's initializer when any path
 * setting is still unset. Store failures go to the error handler silently instead of being thrown.
 * The class also finds help and version comparison files under the common application data folder,
 * falling back to Czech.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Data;
using FluentResults;
using Logic.Config;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Logic.Features.Settings;

public class AppSettings : IAppSettings
{
    private readonly ISettingsStore _store;
    private readonly IResultErrorHandler _resultErrorHandler;
    private readonly Microsoft.Extensions.Logging.ILogger<AppSettings> _logger;
    /// <summary>
    /// Every AppSetting property, gathered once in the constructor; the store always loads and
    /// saves exactly this list.
    /// </summary>
    private readonly List<IAppSetting> _allSettings;

    // ========================
    // == General settings ==
    // ========================

    public AppSetting<LanguageCode> PrefferedLanguage { get; }
        = Plain(LanguageCode.CZ);

    /// <summary>
    /// No key is passed, so CallerMemberName supplies the property name, here PrefferedVersion, as
    /// the key; renaming a property changes its key, and a value stored under the old name is then
    /// no longer found.
    /// </summary>
    public AppSetting<string> PrefferedVersion { get; }
        = Plain(ZenrenexVersion.Latest.Code);

    /// <summary>
    /// Defaults apply while HasValue is false, so this id is used until a value is loaded or set.
    /// </summary>
    public AppSetting<string> LastLoadedMatterId { get; }
        = Plain("3083", "ID of the last loaded matter");

    public AppSetting<string> LastLoadedWasteCode { get; }
        = Plain("010305*", "Code of the last loaded waste");

    /// <summary>
    /// An empty-string default is written as empty text, and empty text read back counts as set.
    /// </summary>
    public AppSetting<string> MatterNotes { get; }
        = Plain(string.Empty, "Personal notes");

    public AppSetting<string> ImagesForAppPath { get; }
        = Plain(string.Empty, "Image directory path for use by the UI");

    public AppSetting<string> ImagesForHtmlPath { get; }
        = Plain(string.Empty, "Image directory path for use by the HTML");

    public AppSetting<string> CssPath { get; }
        = Plain(string.Empty, "CSS directory path");

    public AppSetting<string> LogsPath { get; }
        = Plain(string.Empty, "Logs directory path");

    public AppSetting<string> DocsPath { get; }
        = Plain(string.Empty, "Documents directory path");

    public AppSetting<string> DatabaseHost { get; }
        = Plain("localhost");

    /// <summary>
    /// An int at 0 counts as unset, so if 0 were stored Value would still return 5435.
    /// </summary>
    public AppSetting<int> DatabasePort { get; }
        = Plain(5435);

    public AppSetting<string> DatabaseName { get; }
        = Plain("soldarel_pellato");

    public AppSetting<string> DatabaseUsername { get; }
        = Plain("postgres");

    /// <summary>
    /// The only setting built with Encrypted: its text goes through the resolved ICryptor on save
    /// and load, and the XML marks it as encrypted.
    /// </summary>
    public AppSetting<string> DatabasePassword { get; }
        = Encrypted("<database-password>");

    public AppSetting<string> DatabaseFilePath { get; }
        = Plain(string.Empty, "Sqlite database file path");

    /// <summary>
    /// Enum settings are stored by member name, and the XML lists every member as an option.
    /// </summary>
    public AppSetting<DbProviderNum> DatabaseProvider { get; }
        = Plain<DbProviderNum>(DbProviderNum.PostgreSql);

    public AppSetting<string> PostgreBinDirPath { get; }
        = Plain(string.Empty, "PostgreSQL bin directory path");

    public AppSetting<string> PostgreDataBackupFilePath { get; }
        = Plain(string.Empty, "PostgreSQL data backup file path");

    public AppSetting<string> PostgreSchemaBackupFilePath { get; }
        = Plain(string.Empty, "PostgreSQL schema backup file path");

    public AppSetting<ThemeOption> PrefferedTheme { get; }
        = Plain(ThemeOption.SystemDefault);

    public AppSetting<string> LastFileExportDirectory { get; }
        = Plain(string.Empty, "The last used export directory path");

    // ========================
    // == Checklists settings ==
    // ========================

    public AppSetting<string> ChecklistNumberPrefix { get; }
        = Plain("CL");

    /// <summary>
    /// Because 0 is the int default, this setting reports no value unless it is set to a nonzero
    /// number, and Value returns 0 either way.
    /// </summary>
    public AppSetting<int> ChecklistNumberSeriesStart { get; }
        = Plain(0);

    // ========================
    // == Protocols settings ==
    // ========================

    public AppSetting<string> ProtocolCheckOrgan { get; }
        = Plain("Název a adresa kontrolního orgánu.\r\nTento text je možné změnit v Nastavení.");

    public AppSetting<string> ProtocolDefaultVersion { get; }
        = Plain("PCR1");

    // =================================

    public AppSettings(
        ISettingsStore store,
        IResultErrorHandler resultErrorHandler,
        Microsoft.Extensions.Logging.ILogger<AppSettings> logger)
    {
        _store = store;
        _resultErrorHandler = resultErrorHandler;
        _logger = logger;

        // Property initializers run before this body, so every AppSetting property already exists
        // when reflection reads it.
        _allSettings = FindSettingsProperties(this);
    }

    /// <summary>
    /// Maps the stored code to a version. An unknown code is logged, replaced with the latest
    /// version and saved, so later calls succeed at once.
    /// </summary>
    public ZenrenexVersion GetPrefferedVersion()
    {
        try
        {
            return ZenrenexVersion.GetVersionByCode(PrefferedVersion.Value);
        }
        catch
        {
            _logger.LogError("Failed to parse {Type} from value {Value}", typeof(ZenrenexVersion), PrefferedVersion.Value);

            // This saves all settings, not only the version.
            SetPrefferedVersion(ZenrenexVersion.Latest);

            return ZenrenexVersion.Latest;
        }
    }

    public void SetPrefferedVersion(ZenrenexVersion newCurrentVersion)
    {
        PrefferedVersion.Set(newCurrentVersion.Code);
        Save();
    }

    /// <summary>
    /// Tries the requested language, then CZ, then returns null; e.g. for LanguageCode.CZ the path
    /// ends in help/CZ/help.html.
    /// </summary>
    public string? GetHelpFilePath(LanguageCode lang)
    {
        if (TryGetHelpFilePath(lang, out string? helpFilePath))
        {
            return helpFilePath;
        }

        if (TryGetHelpFilePath(LanguageCode.CZ, out string? helpFilePathUsed))
        {
            return helpFilePathUsed;
        }

        return null;
    }

    private bool TryGetHelpFilePath(LanguageCode lang, out string? helpFilePath)
    {
        var appProgramDataDir = GetAppProgramDataDir();

        // lang.ToString() gives the enum member name, which is used as the folder name.
        helpFilePath = Path.Combine(appProgramDataDir, "help", lang.ToString(), "help.html");

        if (!File.Exists(helpFilePath))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same fallback as for help files: the requested language, then CZ, then null.
    /// </summary>
    public string? GetVersionComparisonFilePath(LanguageCode lang)
    {
        if (TryGetVersionComparisonFilePath(lang, out string? versionComparisonFilePath))
        {
            return versionComparisonFilePath;
        }

        if (TryGetVersionComparisonFilePath(LanguageCode.CZ, out string? versionComparisonFilePathUsed))
        {
            return versionComparisonFilePathUsed;
        }

        return null;
    }

    private bool TryGetVersionComparisonFilePath(LanguageCode lang, out string? versionComparisonFilePath)
    {
        var appProgramDataDir = GetAppProgramDataDir();

        versionComparisonFilePath = Path.Combine(appProgramDataDir, "help", lang.ToString(), "versions_comparison.html");

        if (!File.Exists(versionComparisonFilePath))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Machine-wide CommonApplicationData folder joined with the app code name, so every user on
    /// the machine resolves the same directory.
    /// </summary>
    public static string GetAppProgramDataDir()
    {
        var appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        return Path.Combine(appDataFolderPath, StaticConfig.AppCodeName);
    }

    /// <summary>
    /// The initializer runs only when IsInitialized finds an unset path setting, including after a
    /// failed store load; nothing it changes is saved here.
    /// </summary>
    public void Load(Action<AppSettings> initializer)
    {
        var result = _store.Load(_allSettings);
        _resultErrorHandler.HandleSilently(result);

        if (!IsInitialized())
        {
            initializer.Invoke(this);
        }
    }

    /// <summary>
    /// Writes every setting in the list at once; a failure is handled silently and not rethrown.
    /// </summary>
    public void Save()
    {
        var result = _store.Save(_allSettings);
        _resultErrorHandler.HandleSilently(result);
    }

    /// <summary>
    /// Checks only path-like settings; a null value makes it false, while an empty string counts as
    /// set.
    /// </summary>
    private bool IsInitialized()
        => ImagesForAppPath.HasValue()
        && ImagesForHtmlPath.HasValue()
        && CssPath.HasValue()
        && LogsPath.HasValue()
        && DocsPath.HasValue()
        && PostgreBinDirPath.HasValue()
        && PostgreSchemaBackupFilePath.HasValue()
        && PostgreDataBackupFilePath.HasValue()
        && DatabaseFilePath.HasValue();

    /// <summary>
    /// key! relies on CallerMemberName filling the key; the serializer comes from DI lazily on the
    /// first call.
    /// </summary>
    protected static AppSetting<T> Plain<T>(
        T defaultValue,
        string? description = null,
        [CallerMemberName] string? key = null)
        => new AppSetting<T>(key!, defaultValue, description, NullCryptor.Instance, _appSettingSerializer.Value);

    /// <summary>
    /// Same as Plain, except the setting gets the DI cryptor, which marks it as encrypted.
    /// </summary>
    protected static AppSetting<T> Encrypted<T>(
        T defaultValue,
        string? description = null,
        [CallerMemberName] string? key = null)
        => new AppSetting<T>(key!, defaultValue, description, _cryptor.Value, _appSettingSerializer.Value);

    /// <summary>
    /// Uses the runtime type, so AppSetting properties of a derived class are included. Only public
    /// properties typed as a closed AppSetting&lt;T&gt; qualify, and null values are skipped.
    /// </summary>
    private static List<IAppSetting> FindSettingsProperties(object owner)
    {
        if (owner == null)
        {
            return [];
        }

        var allProps = owner.GetType().GetProperties();
        var collection = new List<IAppSetting>();

        foreach (var prop in allProps)
        {
            if (prop.PropertyType is not { IsGenericType: true } || prop.PropertyType.GetGenericTypeDefinition() != typeof(AppSetting<>))
            {
                continue;
            }

            if (prop.GetValue(owner) is IAppSetting setting)
            {
                collection.Add(setting);
            }
        }

        return collection;
    }

    /// <summary>
    /// Lazy, so DI is first queried when the first setting is built during the first AppSettings
    /// construction, not when the type loads.
    /// </summary>
    private static readonly Lazy<ICryptor> _cryptor = new(() => DI.Resolve<ICryptor>());

    private static readonly Lazy<AppSettingSerializer> _appSettingSerializer = new(() => DI.Resolve<AppSettingSerializer>());
}
