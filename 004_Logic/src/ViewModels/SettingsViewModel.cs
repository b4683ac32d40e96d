/*
 * The view model drives the settings screen. The constructor takes its services from the DI
 * container, reads the file locations and the current theme, and wraps language, protocol version
 * and checklist prefix in editable settings, each with a compare predicate and a save callback
 * that writes to IAppSettings. InitializeAsync then loads those values and the database fields
 * from stored settings. Database changes follow a test-then-save order: an edit to any field
 * clears CanSaveDbSettings, a successful TestConnection sets it, and SaveConnection writes the
 * values and installs a new connection string. Most commands check and set IsBusy so that a call
 * made while another runs returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.Features.Backup;
using Logic.Features.Licensing.Abstractions;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Settings;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Logic.ViewModels
{
    public partial class SettingsViewModel : BaseViewModel
    {
        private readonly ILogger<SettingsViewModel> _logger;
        private readonly IThemer _themer;
        private readonly IAppSettings _settings;
        private readonly IFileHandler _fileHandler;
        private readonly IAppRestarter _appRestarter;
        private readonly IPellatoLicenseStore _licenseStore;
        private readonly IJsonBackupService _jsonBackupService;

        [ObservableProperty]
        private DbProviderNum _dbProvider;

        [ObservableProperty]
        private string _dbHost;

        [ObservableProperty]
        private string _dbName;

        [ObservableProperty]
        private int _dbPort;

        [ObservableProperty]
        private string _dbUsername;

        [ObservableProperty]
        private string? _dbPassword;
        
        /// <summary>
        /// True only while the current database field values have passed TestConnection; each
        /// OnDb…Changed handler resets it to false.
        /// </summary>
        [ObservableProperty]
        private bool _canSaveDbSettings;

        /// <summary>
        /// Set from the license store when the view model is built, and cleared again only by
        /// RemoveLicenseAsync.
        /// </summary>
        [ObservableProperty]
        private bool _canRemoveLicense;

        [ObservableProperty]
        private ThemeOption _selectedThemeOption;

        public SettingsViewModel()
        {
            _logger = DI.GetLogger<SettingsViewModel>();
            _themer = ThemerService;
            _settings = DI.Resolve<IAppSettings>();
            _fileHandler = DI.Resolve<IFileHandler>();
            _appRestarter = DI.Resolve<IAppRestarter>();
            _licenseStore = DI.Resolve<IPellatoLicenseStore>();
            _jsonBackupService = DI.Resolve<IJsonBackupService>();
            CanRemoveLicense = _licenseStore.GetLicense() != null;

            // Each setting gets a predicate taking the old and new value and the save method
            // defined below.
            UiLanguage = new(CanSaveUiLanguage, SaveUiLanguageAsync);
            ProtocolVersion = new(CanSaveProtocolVersion, SaveProtocolVersion);
            ChecklistNumberPrefix = new(CanSaveChecklistNumberPrefix, SaveChecklistNumberPrefix);
            
            // locations
            ImagesPath = _settings.ImagesForAppPath.Value;
            CssPath = _settings.CssPath.Value;
            DocsPath = _settings.DocsPath.Value;
            LogsPath = _settings.LogsPath.Value;
            
            LoadCurrentTheme();
        }

        public string ImagesPath { get; private set; }
        
        public string CssPath { get; private set; }
        
        public string LogsPath { get; private set; }
        
        public string DocsPath { get; private set; }
        
        public AsyncEditableSetting<Language> UiLanguage { get; }

        public EditableSetting<ProtokolSpecifics> ProtocolVersion { get; }

        public EditableSetting<string> ChecklistNumberPrefix { get; }

        public List<Language> SupportedUiLanguages { get; } = Language.SupportedUiLanguages;

        /// <summary>
        /// Lists every ThemeOption enum value in declaration order.
        /// </summary>
        public List<ThemeOption> AvailableThemeOptions { get; } = Enum.GetValues(typeof(ThemeOption)).Cast<ThemeOption>().ToList();

        public IEnumerable<ProtokolSpecifics> AvailableProtocolVersions { get; } = ProtokolSpecifics.CurrentlyAvailableVersions;

        public override Task InitializeAsync()
        {
            // FirstOrDefault yields null when the stored code matches no known language, and
            // CanSaveUiLanguage rejects a null new value.
            UiLanguage.LoadValue(Language.AllLanguages.FirstOrDefault(a => a.Code == _settings.PrefferedLanguage.Value));

            var currentProtocolVersion = ProtokolSpecifics.GetByVersionKeyOrDefault(_settings.ProtocolDefaultVersion.Value); 

            ProtocolVersion.LoadValue(currentProtocolVersion!);

            ChecklistNumberPrefix.LoadValue(_settings.ChecklistNumberPrefix.Value);
            
            // DB
            DbProvider = _settings.DatabaseProvider.Value;
            // Each of these assignments that changes a value runs its OnDb…Changed handler, as the
            // provider line above does, so after loading CanSaveDbSettings is false until a test
            // succeeds.
            DbHost = _settings.DatabaseHost.Value;
            DbPort = _settings.DatabasePort.Value;
            DbName = _settings.DatabaseName.Value;
            DbUsername = _settings.DatabaseUsername.Value;
            DbPassword = _settings.DatabasePassword.Value;

            return Task.CompletedTask;
        }

        /// <summary>
        /// These six generated-property hooks make every edit invalidate an earlier successful
        /// test, so saving needs a new TestConnection on the values that will actually be stored.
        /// </summary>
        partial void OnDbProviderChanged(DbProviderNum value)
        {
            ResetDbTestedStatus();
        }

        partial void OnDbHostChanged(string value)
        {
            ResetDbTestedStatus();
        }

        partial void OnDbPortChanged(int value)
        {
            ResetDbTestedStatus();
        }

        partial void OnDbNameChanged(string value)
        {
            ResetDbTestedStatus();
        }

        partial void OnDbUsernameChanged(string value)
        {
            ResetDbTestedStatus();
        }

        partial void OnDbPasswordChanged(string? value)
        {
            ResetDbTestedStatus();
        }

        private void ResetDbTestedStatus()
        {
            CanSaveDbSettings = false;
        }

        private async Task SaveUiLanguageAsync(Language language)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // The code is stored and saved at once, and the user is then told that a restart is
            // needed.
            _settings.PrefferedLanguage.Set(language.Code);
            _settings.Save();

            await NofityThatAppNeedsToRestartAndOfferToQuit();

            IsBusy = false;
        }
        
        /// <summary>
        /// For example, an unchanged language gives false, a different one gives true and a null
        /// new value gives false; the comparison uses the Language type's != operator.
        /// </summary>
        private bool CanSaveUiLanguage(Language? oldValue, Language? newValue)
        {
            if (newValue == null)
            {
                return false;
            }

            return oldValue != newValue;
        }

        private async Task NofityThatAppNeedsToRestartAndOfferToQuit()
        {
            // If quitting is not supported, the alert offers only an OK button. Otherwise a true
            // result from the two-button alert, which means Quit was chosen, quits the app.
            if (!_appRestarter.IsQuitSupported())
            {
                await AlertsService.DisplayAlert(Gen.settings_restartRequiredTitle, Gen.settings_restartRequiredText, Gen.common_ok);
                return;
            }
            if (await AlertsService.DisplayAlert(Gen.settings_restartRequiredTitle, Gen.settings_restartRequiredText, Gen.common_quit, Gen.common_notNow))
            {
                _appRestarter.Quit();
            }
        }

        [RelayCommand]
        private async Task TestConnection()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            var connectionString = CreateConnectionString();

            // Only PostgreSql produces a connection string, so any other provider ends here, and
            // IsBusy is reset before the return.
            if (connectionString == null)
            {
                _logger.LogError($"Invalid database provider: {DbProvider}");
                await AlertsService.DisplayAlert(Gen.common_failure, Gen.settings_connectionTestFailed, Gen.common_ok);
                IsBusy = false;
                return;
            }
            
            var result = await DbHelper.CheckConnectionAsync(connectionString);

            if (result.IsFailed)
            {
                // Only the first error's message is shown. It is null if the result carries no
                // errors.
                var cantConnectMessage = result.Errors.FirstOrDefault()?.Message;
                await AlertsService.DisplayAlert(Gen.settings_connectionTestFailed, cantConnectMessage, Gen.common_ok);
            }

            // A failed test also sets this to false, so a save is possible only right after a
            // successful test.
            CanSaveDbSettings = result.IsSuccess;
            IsBusy = false;
        }
        
        [RelayCommand]
        private async Task SaveConnection()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // The question names the provider by its enum name, for example "PostgreSql".
            var doOverwrite = await AlertsService.DisplayAlert($"{Gen.common_save}?",
                string.Format(Gen.settings_doYouWantToSaveSettingsForXXX, DbProvider.ToString()),
                Gen.common_yes, Gen.common_no);

            if (!doOverwrite)
            {
                IsBusy = false;
                return;
            }
            
            // The writes, the save and the connection-string swap run on a thread-pool thread.
            await Task.Run(() =>
            {
                // For any other provider nothing is written, Save still runs, and
                // CreateConnectionString returns null, which is passed on as it is.
                if (DbProvider == DbProviderNum.PostgreSql)
                {
                    _settings.DatabaseProvider.Set(DbProvider);
                    _settings.DatabaseHost.Set(DbHost);
                    _settings.DatabasePort.Set(DbPort);
                    _settings.DatabaseName.Set(DbName);
                    _settings.DatabaseUsername.Set(DbUsername);
                    _settings.DatabasePassword.Set(DbPassword);
                }
                
                _settings.Save();

                DbHelper.SetConnectionString(CreateConnectionString());
            });
            
            // Clearing the flag means that another test is needed before the next save.
            CanSaveDbSettings = false;
            IsBusy = false;
        }

        /// <summary>
        /// The port is converted to text. For example, DbPort 5432 becomes Port "5432".
        /// </summary>
        private IConnectionString? CreateConnectionString()
        {
            return DbProvider switch
            {
                DbProviderNum.PostgreSql => new PostgreConnectionString
                {
                    Host = DbHost!,
                    Port = DbPort.ToString(),
                    Database = DbName,
                    Username = DbUsername,
                    Password = DbPassword
                },
                _ => null
            };
        }

        /// <summary>
        /// Returns true whenever the values differ, including when the new value is null.
        /// </summary>
        private bool CanSaveProtocolVersion(ProtokolSpecifics? oldValue, ProtokolSpecifics? newValue)
        {
            return oldValue != newValue;
        }
        
        private void SaveProtocolVersion(ProtokolSpecifics value)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // Only the VersionKey is stored. InitializeAsync maps it back to a version through
            // GetByVersionKeyOrDefault.
            _settings.ProtocolDefaultVersion.Set(value!.VersionKey);
            _settings.Save();

            IsBusy = false;
        }

        private void LoadCurrentTheme()
        {
            var theme = _themer.GetCurrentTheme();
            
            SetSelectedThemeOption(theme, true);
        }

        /// <summary>
        /// Runs from the generated setter only when the value actually changes, for example when a
        /// bound picker is changed, and then applies the theme.
        /// </summary>
        partial void OnSelectedThemeOptionChanged(ThemeOption value)
        {
            SetSelectedThemeOption(value);
        }

        [RelayCommand]
        private void ChangeTheme(ThemeOption theme)
        {
            SetSelectedThemeOption(theme);
        }

        private void SetSelectedThemeOption(ThemeOption themeOption, bool skipChangingTheme = false)
        {
            // Assigning the property runs OnSelectedThemeOptionChanged when the value differs,
            // which calls this method again. The nested assignment sets the same value, so the
            // toolkit's equality check stops the recursion there.
            SelectedThemeOption = themeOption;

            if (skipChangingTheme)
            {
                return;
            }
            
            _themer.SetTheme(themeOption);
        }
        
        /// <summary>
        /// An empty string and null count as different, so moving from one to the other is a change
        /// that can be saved.
        /// </summary>
        private bool CanSaveChecklistNumberPrefix(string? oldValue, string? newValue)
        {
            return oldValue != newValue;
        }
        
        private void SaveChecklistNumberPrefix(string value)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            _settings.ChecklistNumberPrefix.Set(value);
            _settings.Save();

            IsBusy = false;
        }

        [RelayCommand]
        private void OpenFilePath(string filePath)
        {
            if (IsBusy)
            {
                return;
            }
            
            IsBusy = true;
            // IsBusy is set only around this synchronous call, which blocks reentry just while the
            // call runs.
            _fileHandler.OpenFileWithDefaultProgram(filePath);
            IsBusy = false;
        }

        [RelayCommand]
        private async Task RemoveLicenseAsync()
        {
            // The steps run in order: the user confirms, the store's privileges are checked, and
            // then the license is cleared by storing null and the command's flag is turned off.
            var doRemove = await AlertsService.DisplayAlert(Gen.removeLicense_questionTitle, Gen.removeLicense_questionText, Gen.common_yes, Gen.common_no);
            if (!doRemove)
            {
                IsBusy = false;
                return;
            }
            
            if (!_licenseStore.HasRequiredPrivileges())
            {
                await AlertsService.DisplayAlert(Gen.common_error, Gen.licensing_adminPriviligesRequired, Gen.common_ok);
                
                IsBusy = false;
                return;
            }
            
            _licenseStore.SetLicense(null);
            CanRemoveLicense = false;
            await AlertsService.DisplayAlert(Gen.common_done, Gen.removeLicense_success, Gen.common_ok);
        }
        
        [RelayCommand]
        private async Task BackupAsync()
        {
            // The file name has the form "<AppCodeName>_backup_yyyy-MM-dd" and uses the local
            // date. BackupToJsonAsync is passed as the callback that receives a file path.
            var saveResult = new SaveFileOptions
            {
                FileNameWithoutExtension = $"{Config.StaticConfig.AppCodeName}_backup_{DateTime.Now:yyyy-MM-dd}", 
                AskToOpen = false,
                Callback = BackupToJsonAsync
            };
            
            await _fileHandler.SaveJsonAsync(saveResult);
        }
       
        private async Task BackupToJsonAsync(string filePath)
        {
            // On failure the result goes to the shared error handler and no success alert appears.
            // The `!` assumes that a successful result carries a Summary.
            var result = await _jsonBackupService.BackupAsync(filePath);
            if (result.IsFailed)
            {
                await ResultErrorHandlerService.HandleAsync(result);
                return;
            }

            await AlertsService.DisplayAlert(Gen.backup_success, result.Value.Summary!, Gen.common_ok);
        }

        [RelayCommand]
        private async Task OpenRestore()
        {
            var openJsonResult = _fileHandler.OpenJson(null);

            // The dialog fails only when it is cancelled, which ends quietly, as the backup's save
            // dialog does.
            if (openJsonResult.IsFailed)
            {
                return;
            }

            // Loading only reads the backup. The loaded data goes to the restore page through
            // navigation, and nothing is restored here.
            var backupResult = await _jsonBackupService.LoadBackupAsync(openJsonResult.Value);
            if (backupResult.IsFailed)
            {
                await ResultErrorHandlerService.HandleAsync(backupResult);
                return;
            }

            await NavigatorService.PushRestore(backupResult.Value);
        }
    }
}
