/*
 * Settings contracts. IAppSettings gives typed access to each stored value, IDatabaseSettings
 * tracks the data version, and ISettingsStore loads or saves a list of IAppSetting entries in one
 * call. The file-path helpers take a LanguageCode, so help and comparison files can differ by
 * language.
 */
using Data;
using FluentResults;
using Logic.HelperModels;
using static Logic.HelperModels.ZenrenexVersion;

namespace Logic.Features.Settings
{
    /// <summary>
    /// Exposes every persisted setting as a typed AppSetting, plus helpers for file paths and the
    /// preferred ZENRENEX version.
    /// </summary>
    public interface IAppSettings
    {
        AppSetting<string> DocsPath { get; }

        AppSetting<string> CssPath { get; }

        AppSetting<string> DatabaseFilePath { get; }

        AppSetting<string> DatabaseHost { get; }

        AppSetting<string> DatabaseName { get; }

        AppSetting<string> DatabasePassword { get; }

        /// <summary>
        /// Unlike the other connection values, the port is typed as int rather than string.
        /// </summary>
        AppSetting<int> DatabasePort { get; }

        AppSetting<DbProviderNum> DatabaseProvider { get; }

        AppSetting<string> DatabaseUsername { get; }

        AppSetting<string> PostgreBinDirPath { get; }

        AppSetting<string> PostgreDataBackupFilePath { get; }

        AppSetting<string> PostgreSchemaBackupFilePath { get; }

        AppSetting<string> ChecklistNumberPrefix { get; }

        AppSetting<int> ChecklistNumberSeriesStart { get; }

        AppSetting<string> ImagesForAppPath { get; }

        AppSetting<string> ImagesForHtmlPath { get; }

        AppSetting<string> LastFileExportDirectory { get; }

        AppSetting<string> LastLoadedMatterId { get; }

        AppSetting<string> LastLoadedWasteCode { get; }

        AppSetting<string> LogsPath { get; }

        AppSetting<string> MatterNotes { get; }

        /// <summary>
        /// LanguageCode also includes SystemDefault alongside the concrete languages.
        /// </summary>
        AppSetting<LanguageCode> PrefferedLanguage { get; }

        AppSetting<ThemeOption> PrefferedTheme { get; }

        /// <summary>
        /// This is stored as a string; GetPrefferedVersion and SetPrefferedVersion work with
        /// ZenrenexVersion instead.
        /// </summary>
        AppSetting<string> PrefferedVersion { get; }

        AppSetting<string> ProtocolDefaultVersion { get; }

        AppSetting<string> ProtocolCheckOrgan { get; }

        string GetHelpFilePath(LanguageCode lang);

        /// <summary>
        /// Returns the string-backed PrefferedVersion setting converted to a ZenrenexVersion.
        /// </summary>
        ZenrenexVersion GetPrefferedVersion();

        string GetVersionComparisonFilePath(LanguageCode lang);

        /// <summary>
        /// The callback receives the concrete AppSettings type, not this interface.
        /// </summary>
        void Load(Action<AppSettings> initializer);

        void Save();

        void SetPrefferedVersion(ZenrenexVersion newCurrentVersion);
    }


    public interface IDatabaseSettings
    {
        /// <summary>
        /// Uses System.Version, so versions compare component by component; for example, 1.10 is
        /// newer than 1.9.
        /// </summary>
        Version GetDataVersion();

        void SetDataVersion(Version version);
    }

    public interface ISettingsStore
    {
        /// <summary>
        /// Works on the whole list at once, and a single Result reports success or failure for the
        /// batch.
        /// </summary>
        Result Load(List<IAppSetting> settings);
        Result Save(List<IAppSetting> settings);
    }

}
