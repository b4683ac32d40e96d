/*
 * Runs the desktop app's whole launch sequence and hands back the action that opens the first real
 * window. The constructor puts a first StaticConfig and a startup logger in place.
 * PrepareLaunchAction then shows a splash screen, loads settings, registers services in DI, checks
 * the license and time limit, verifies and fills the database, and builds the view chosen by the
 * "-s" command-line argument. The order matters: settings come before the real logger and the
 * services that take them, the licensed version goes into StaticConfig before the jump list checks
 * feature support, and the database is ready before the view loads its model.
 */
using Pellato.Wpf.Setup;
using Pellato.Wpf.Windows;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Data;
using Data.Contexts;

using DarkHelpers;
using DarkHelpers.Abstractions;
using DarkHelpers.Collections;
using DarkHelpers.WPF;
using DarkHtmlViewer;

using FluentResults;

using Logic.Config;
using Logic.Features.Backup;
using Logic.Features.Drawing;
using Logic.Features.Licensing;
using Logic.Features.Licensing.Abstractions;
using Logic.Features.Licensing.Brinetro;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Helpers.CodeLoading;
using Logic.Helpers.Search;
using Logic.Localization;
using Logic.Services;
using Logic.Services.Abstractions;
using Logic.Services.Cryptography;
using Logic.ViewModels;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

using RuntimeTemplater.Models;

using SkiaSharp;
using SkiaSharp.Views.WPF;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Shell;

using MsLogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace Pellato.Wpf;

public class Startup
{
	/// <summary>
	/// The application whose MainWindow is swapped and which is shut down on cancel, on a fatal
	/// error or when the user declines to continue.
	/// </summary>
	private readonly App _app;
	/// <summary>
	/// The same options object is filled in twice: first with Version 0 at construction, then with
	/// the licensed version by InitializeStaticConfigWithVersion.
	/// </summary>
	private readonly StaticConfigOptions _staticConfigOptions;
	private readonly ILogger<Startup> _logger;
	/// <summary>
	/// Never assigned in the code here; the licensed version reaches StaticConfig instead.
	/// </summary>
	public PellaToVersion Version { get; private set; }

	public Startup(App app)
	{
		_app = app;
		// StaticConfig is set up before anything else runs, so code reading AppDisplayName or
		// RuleType during startup already finds values; Version stays 0 until the license check.
		_staticConfigOptions = InitializeStaticConfigPreVersion();
		LoggingSetup.SetupStartupLogger();
		// Until SetupRealLogger runs with the loaded settings, this logger comes from the startup
		// logging setup.
		_logger = DI.GetLogger<Startup>();
	}

	/// <summary>
	/// Does all slow preparation behind the splash screen and returns an Action instead of showing
	/// the view, so the caller chooses when the window swap happens; the returned action either
	/// opens the view or only shuts the app down.
	/// </summary>
	public async Task<Action> PrepareLaunchAction(StartupEventArgs e)
	{
		// The handlers are hooked up first, so failures in any later startup step are logged and
		// shown to the user.
		SetupUnhandledExceptionHandling();
		AppCenter.Start(
		    "<appcenter-app-secret>",
		    typeof(Analytics),
		    typeof(Crashes));

		DarkObservableCollectionSettings.RegisterSynchronizer<DarkWpfSynchronizer>();

		// Read before the splash appears; with no valid "-s" pair the result is
		// StartupWindowType.Main.
		var startupWindowType = await GetStartupWindowTypeFromArgs(e.Args);

		var appName = StaticConfig.AppDisplayName;
		ProductInfo.Init(typeof(Startup));
		// Keeps only the text before the first '+', so build metadata after a '+' is not shown on
		// the splash; a version with no '+' is kept whole.
		var version = ProductInfo.Current.ProductVersion.Split('+')[0];
		// Cancelling the splash shuts the whole application down, since no other window exists
		// yet.
		var splashScreen = new SplashScreenWindow(
			productName: appName,
			version: version,
			copyright: $"{ProductInfo.Current.LegalCopyright} {DateTime.Now.Year}",
			cancelAction: () => _app.Shutdown());
		// The splash is the app's MainWindow until the returned action hands that role to the real
		// view.
		_app.MainWindow = splashScreen;
		splashScreen.Show();
		// Important database preparation

		var alerts = new Dialogs.Alerts();
		// This local handler is passed to PrepareSettings and the database checks, which report
		// failures through it.
		var resultErrorHandler = new ResultErrorHandler(alerts);

		DI.RegisterSingleton<ICryptor, AesCryptor>();

		var appSettingsSerializer = new AppSettingSerializer(DI.GetLogger<AppSettingSerializer>());
		DI.RegisterSingleton(appSettingsSerializer);

		// Settings load on a worker thread and register IAppSettings; the database settings, real
		// logger, culture, FileHandler and DatabaseCliService below all depend on this result.
		var settings = await PrepareSettings(splashScreen.Progress, resultErrorHandler);



		var dbSettings = new DatabaseSettings(appSettingsSerializer);
		DI.RegisterSingleton<IDatabaseSettings>(dbSettings);

		// From here on, log output follows the paths and levels in the loaded settings.
		LoggingSetup.SetupRealLogger(settings);

		SetCultureFromSettings(settings);




		// Stays null in this method and is passed as is to DbHelper.RegisterOptions and
		// PrepareView.
		DbContextOptions<PellatoContext>? dbOptions = null;


		// The version preferred in settings goes to the view models, while the licensed version
		// from CheckLicense goes to StaticConfig.
		var version1 = settings.GetPrefferedVersion();
		var lang = settings.PrefferedLanguage.Value;

		var navigationService = new Implementations.DesktopNavigationService(alerts);

		// The communicator is built on top of the navigation service, so both are registered as
		// the same instances used here.
		var communicator = new Implementations.Communicator(navigationService);

		DI.RegisterSingleton<ITaskErrorHandler, DefaultTaskErrorHandler>();

		// Register services
		var productVersionHelper = new Implementations.ProductVersionHelper();
		DI.RegisterSingleton<IProductVersionHelper>(productVersionHelper);
		DI.RegisterSingleton<INavigationService>(navigationService);
		DI.RegisterSingleton<IAlerts>(alerts);
		DI.RegisterSingleton<ICommunicator<CommunicatorMessage>>(communicator);
		DI.RegisterSingleton<IDistancesDrawer, SkiaDistancesDrawer>();
		DI.RegisterSingleton<IVehicleMarksDrawer, SkiaVehicleMarksDrawer>();
		DI.RegisterSingleton<IImageCombiner, SkiaImageCombiner>();
		DI.RegisterSingleton<IThemer, Implementations.Themer>();
		DI.RegisterSingleton<IFileHandler>(new Implementations.FileHandler(settings, alerts, DI.GetLogger<Implementations.FileHandler>()));
		DI.RegisterSingleton<IPrintPreviewer>(new Implementations.PrintPreviewer());
		DI.RegisterSingleton<IDateTimeProvider, DefaultDateTimeProvider>();
		DI.RegisterSingleton<IUrlOpener, Implementations.UrlOpener>();
		DI.RegisterSingleton<IAppRestarter, Implementations.WpfAppRestarter>();
		DI.RegisterSingleton<IPlatformCodeSections, DesktopCodeSections>();
		DI.RegisterSingleton<IJsonBackupService>(new JsonBackupService(DI.GetLogger<JsonBackupService>()));
		DI.RegisterSingleton<IResultErrorHandler>(new ResultErrorHandler(alerts));
		var databaseCliService = new DatabaseCliService(settings, DI.GetLogger<DatabaseCliService>());
		DI.RegisterSingleton<IProductVersionHelper>(productVersionHelper);
		DI.RegisterSingleton<IMatterSearcher>(new MatterSearcher());

		// The licensing services are registered before the check so the licenser and the store
		// resolve from DI too.
		var (licenser, licenseStore) = RegisterLicensing();
		// Blocks startup until a valid license is found or the user picks demo mode, in which case
		// the result is version 0.
		var version2 = await CheckLicense(licenseStore, licenser, splashScreen.Progress, alerts, navigationService);

		// Sets the licensed version in the options object made at construction and initializes
		// StaticConfig again.
		InitializeStaticConfigWithVersion(_staticConfigOptions, version2);

		var pellatoTimeLimitStore = RegisterTimeLimiting();
		await CheckTimeLimit(pellatoTimeLimitStore, splashScreen.Progress, alerts);


		PlatformConfig.Init(false);

		// DbHelper must have its options and connection configured from settings before the
		// database checks, which call DbHelper directly.
		DbHelper.RegisterOptions(dbOptions);
		Logic.Config.Configuration.ConfigureDbConnection(settings);
		// Returns only after the database exists, is reachable, holds current data and passes the
		// integrity check.
		await CheckDatabaseAndRestoreFromBackupIfNeeded(splashScreen.Progress, splashScreen.SubProgress, dbSettings, databaseCliService, resultErrorHandler, productVersionHelper, alerts);

		// Built only after the licensed version is in StaticConfig, because the converter jump
		// task depends on feature support.
		SetupJumplist();
		HtmlViewer.ConfigureLogger(() => DI.GetLoggerFactory());

		var view = CreateView(startupWindowType, version1, lang);

		// When the chosen view is not available in this version, the user is told and the returned
		// action only shuts down, so no view model is loaded.
		if (!view.IsSupported())
		{
			MessageBox.Show(string.Format(Gen.feature_featureNotSupportedInVersionTemplate, StaticConfig.AppDisplayName));
			return () =>
			{
				_app.Shutdown();
			};
		}

		// Important long initialization
		await PrepareView(view, dbOptions, splashScreen.Progress);

		// Order of the swap: the view becomes MainWindow, then it is shown, then the splash
		// closes, so a window stays open at every step.
		return () =>
		{
			_app.MainWindow = view as Window;
			view.Show();
			splashScreen.Close();
		};
	}

	/// <summary>
	/// Three sources are covered: any thread in the AppDomain, task exceptions nobody observed, and
	/// the UI dispatcher.
	/// </summary>
	private void SetupUnhandledExceptionHandling()
	{
		// Catch exceptions from all threads in the AppDomain.
		AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
			ShowUnhandledException(args.ExceptionObject as Exception, "AppDomain.CurrentDomain.UnhandledException", false);

		// Catch exceptions from each AppDomain that uses a task scheduler for async operations.
		TaskScheduler.UnobservedTaskException += (sender, args) =>
			ShowUnhandledException(args.Exception, "TaskScheduler.UnobservedTaskException", false);

		// Catch exceptions from the main UI dispatcher thread.
		Application.Current.DispatcherUnhandledException += (sender, args) =>
		{
			// If we are debugging, let Visual Studio handle the exception and take us to the code that threw it.
			if (!Debugger.IsAttached)
			{
				// Marking the dispatcher exception handled keeps the app alive, so the user may
				// keep working; with a debugger attached the exception is left for the debugger.
				args.Handled = true;
				ShowUnhandledException(args.Exception, "Application.Current.DispatcherUnhandledException", true);
			}
		};
	}

	/// <summary>
	/// Logs the exception, then shows its full text and the source it came from. Only dispatcher
	/// errors (canContinueToRun true) get Yes/No buttons, and answering Yes shuts the app down; the
	/// other sources get a single OK button, so this method never shuts down for them.
	/// </summary>
	private void ShowUnhandledException(Exception? ex, string unhandledExceptionType, bool canContinueToRun)
	{
		_logger.LogError(ex, "Unhandled exception");

		string title = canContinueToRun ? Gen.err_unknown : Gen.err_appWillNowShutDown;
		var messageBuilder = new StringBuilder($"The following exception occurred ({unhandledExceptionType}):\n\n{ex}");
		MessageBoxButton btns = MessageBoxButton.OK;

		if (canContinueToRun)
		{
			messageBuilder.Append("\n\n" + Gen.err_doYouWantToKillApp);
			btns = MessageBoxButton.YesNo;
		}

		if (MessageBox.Show(messageBuilder.ToString(), title, btns) == MessageBoxResult.Yes)
		{
			_app.Shutdown();
		}
	}


	/// <summary>
	/// Registers the licensing dependencies and returns the registry-backed store and the licenser,
	/// so the caller checks the license with the same instances that DI hands out later.
	/// </summary>
	private (IPellatoLicenser, IPellatoLicenseStore) RegisterLicensing()
	{
		DI.RegisterSingleton<IBrinetroCommunicationClient, BrinetroCommunicationClient>();
		DI.RegisterSingleton<ISystemDriveInfo, Implementations.SystemDriveInfo>();
		DI.RegisterSingleton<IUniqueIdentificator, BrinetroUniqueIdentificator>();
		var winStore = new Implementations.PellatoLicenseStoreWindowsRegistry();
		DI.RegisterSingleton<IPellatoLicenseStore>(winStore);

		var pellatoLicenser = new BrinetroLicenser();
		DI.RegisterSingleton<IPellatoLicenser>(pellatoLicenser);
		return (pellatoLicenser, winStore);
	}

	/// <summary>
	/// Loops until the stored license verifies or the user picks demo. Choosing activation with too
	/// few privileges shows an error; with enough privileges it opens activation. Either way the
	/// loop reads the store again, so a license saved during activation is picked up. Choosing demo
	/// lists the demo UN numbers and returns version 0.
	/// </summary>
	private async Task<PellaToVersion> CheckLicense(IPellatoLicenseStore licenseStore, IPellatoLicenser licenser, IProgress<string> progress, IAlerts alerts, INavigationService navigationService)
	{
		progress.Report(Gen.activation_checkingLicense);

		while (true)
		{
			PellaToLicense? license = licenseStore.GetLicense();
			if (licenser.VerifyLicense(license))
			{
				// Only a license that passed VerifyLicense gives its version.
				return license.Version;
			}
			else
			{
				var demoText = $"{Gen.activation_licenseNotFoundOrInvalid}";
				var answer = await alerts.DisplayAlert(Gen.common_error, demoText, Gen.activation_activateProduct, Gen.activation_runDemo);
				if (answer)
				{
					bool hasPrivileges = licenseStore.HasRequiredPrivileges();
					if (!hasPrivileges)
					{
						// It doesn't have the required privileges and can't write to WinRegistry
						await alerts.DisplayAlert(Gen.common_error, Gen.licensing_adminPriviligesRequired, Gen.common_ok);
					}
					else
					{
						await navigationService.PushActivation();
					}
				}
				else
				{
					// Leaving the loop is the only way to reach the demo path below.
					break;
				}
			}
		}

		var demoTextBuilder = new StringBuilder();
		demoTextBuilder.AppendLine(Gen.demo_appWillNowLaunchInDemoMode);
		// One line per entry in Constants.DemoUnNumbers, each written as " - UN " followed by the
		// entry.
		foreach (string item in Constants.DemoUnNumbers)
		{
			demoTextBuilder.AppendLine($" - UN {item}");
		}
		await alerts.DisplayAlert("Demo", demoTextBuilder.ToString(), Gen.common_ok);
		return 0;
	}

	/// <summary>
	/// Uses a Windows registry store and registers it, so the expired flag stays in the registry
	/// between runs.
	/// </summary>
	private IPellatoTimeLimitStore RegisterTimeLimiting()
	{
		// There is no point in moving this into appsettings.json. 
		// Therefore the Hklm Registry will stay as it is for now
		var timeLimitStore = new Implementations.PellatoTimeLimitStoreWindowsRegistry();
		DI.RegisterSingleton<IPellatoTimeLimitStore>(timeLimitStore);
		return timeLimitStore;
	}

	/// <summary>
	/// There is a time limit of when the version is valid and works. Therefore a clean-up after
	/// the time runs out is necessary. This is done by checking all ocurrences of DateTime.Now
	/// relative to the given limit.
	/// </summary>
	private async Task CheckTimeLimit(IPellatoTimeLimitStore store, IProgress<string> progress, IAlerts alerts)
	{
		progress.Report(Gen.timeLimit_checking);
		// With no time limit configured, neither the stored flag nor the clock is checked.
		if (Logic.Config.StaticConfig.TimeLimit is null)
		{
			return;
		}

		// The stored flag is checked first, so once expiry was recorded, setting the PC clock back
		// still shows the expired message.
		if (store.GetIsTimeLimitExpired())
		{
			await HandleTimeLimitExpiredAsync(alerts);
		}

		// Crossing the limit now records expiry before informing the user, so later runs are
		// caught by the stored flag.
		if (DateTime.Now > Logic.Config.StaticConfig.TimeLimit)
		{
			// At this point the time limit is reached and must be stored
			// so that there is no way to get back to the Atex-/PellaTo-version
			// by changing the PC's time.
			store.SetIsTimeLimitExpired(true);
			await HandleTimeLimitExpiredAsync(alerts);
		}
	}

	private async Task HandleTimeLimitExpiredAsync(IAlerts alerts)
	{
		// The null-forgiving operator relies on CheckTimeLimit having returned early when
		// TimeLimit is null; "d" gives the current culture's short date pattern.
		string tlString = Logic.Config.StaticConfig.TimeLimit!.Value.ToString("d"); // Short date string
		string messageText = StringTemplater.Fill(Gen.timeLimit_expiredMessageTemplate, Logic.Config.StaticConfig.AppDisplayName, tlString);

		await alerts.DisplayAlert(Gen.timeLimit_expiredTitle, messageText, Gen.splash_checkingDatabase_closeApp);
	}

	/// <summary>
	/// All work runs inside Task.Run, so the splash keeps drawing, and the progress messages come
	/// from a worker thread.
	/// </summary>
	private async Task<IAppSettings> PrepareSettings(IProgress<string> progress, IResultErrorHandler resultErrorHandler)
	{
		var settings = await Task.Run(() =>
		{
			progress.Report(Gen.splash_preparingData);

			// Everything the settings point to lives under this ProgramData directory, which the
			// Load callback combines into each path.
			string appProgramData = AppSettings.GetAppProgramDataDir();

			var xmlSettingsStore = new XmlSettingsStore(Path.Combine(appProgramData, "settings.xml"), DI.GetLogger<XmlSettingsStore>());
			var settings = new AppSettings(xmlSettingsStore, resultErrorHandler, DI.GetLogger<AppSettings>());
			// The callback points every path under the app's ProgramData directory, for example
			// the database at <ProgramData dir>\db\soldarel_pellato.db, and then saves.
			settings.Load(s =>
			{
				settings.ImagesForAppPath.Set(Path.Combine(appProgramData, "images"));
				settings.ImagesForHtmlPath.Set(Path.Combine(appProgramData, "images"));
				settings.CssPath.Set(Path.Combine(appProgramData, "css"));
				settings.DocsPath.Set(Path.Combine(appProgramData, "doc"));
				settings.LogsPath.Set(Path.Combine(appProgramData, "logs"));
				settings.PostgreBinDirPath.Set(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "PostgreSQL", "15", "bin"));
				settings.PostgreSchemaBackupFilePath.Set(Path.Combine(appProgramData, "db", "pellato_schema.backup"));
				settings.PostgreDataBackupFilePath.Set(Path.Combine(appProgramData, "db", "pellato_data.backup"));
				settings.DatabaseFilePath.Set(Path.Combine(appProgramData, "db", "soldarel_pellato.db"));
				settings.Save();
			});
			// Both arguments are the CSS path from the settings that were just loaded.
			RuntimeTemplater.Models.BaseModel.Init(settings.CssPath.Value, settings.CssPath.Value);
			DI.RegisterSingleton<IAppSettings>(settings);


			progress.Report(Gen.splash_loadingTheme);
			// The theme is applied here, before the splash reports anything more, so later windows
			// open with the preferred theme.
			Themes.ThemeHelper.ChangeTheme(settings.PrefferedTheme.Value);

			return settings;
		});

		return settings;
	}


	/// <summary>
	/// Builds the first options from the Zenrenex rule type: AppName A and current year Y give code
	/// name "AY" and display name "A Y". TimeLimit is null and Version is 0 until the license is
	/// known.
	/// </summary>
	private StaticConfigOptions InitializeStaticConfigPreVersion()
	{
		var ruleType = Constants.RuleTypeZenrenex;
		var appCodeName = $"{ruleType.AppName}{VersionConstants.Identifiers.CurrentYear}";
		var appDisplayName = $"{ruleType.AppName} {VersionConstants.Identifiers.CurrentYear}";

		DateTime? timeLimit = null;
		var staticConfigOptions = new StaticConfigOptions
		{
			RuleType = ruleType,
			AppCodeName = appCodeName,
			AppDisplayName = appDisplayName,
			TimeLimit = timeLimit,
			Version = 0
		};
		StaticConfig.Init(staticConfigOptions);
		return staticConfigOptions;
	}

	/// <summary>
	/// Changes only Version on the same options object, so every other value set at construction
	/// carries over.
	/// </summary>
	private void InitializeStaticConfigWithVersion(StaticConfigOptions previousOptions, PellaToVersion version)
	{
		previousOptions.Version = version;
		StaticConfig.Init(previousOptions);
	}

	/// <summary>
	/// Runs four checks in a fixed order, each in a loop that repeats until it passes: the database
	/// exists (the schema is created if missing), a connection succeeds, the data version matches
	/// the product version (new data is restored if not), and data integrity holds. After any
	/// failure the user picks new connection settings or closing, and the step is tried again.
	/// </summary>
	private async Task CheckDatabaseAndRestoreFromBackupIfNeeded(IProgress<string> progress, IProgress<string> subProgress, IDatabaseSettings databaseSettings, DatabaseCliService databaseCliService, IResultErrorHandler resultErrorHandler, IProductVersionHelper productVersionHelper, IAlerts alerts)
	{
		while (true)
		{
			var dbIsCreatedResult = await DbHelper.CheckDatabaseCreatedAsync();
			if (dbIsCreatedResult.IsFailed)
			{
				resultErrorHandler.HandleSilently(dbIsCreatedResult);
				await OfferToChangeDbConnectionOrShutdown(alerts, "Nepodařilo se zjistit, jestli databáze existuje. Chcete přenastavit připojení k databázi, nebo zavřít aplikaci?", dbIsCreatedResult.ToString());
				continue;
			}

			// An existing database skips schema creation entirely.
			if (dbIsCreatedResult.Value) // Is created
			{
				break;
			}

			progress.Report("Vytváření databáze");
			var schemaCreationResult = await databaseCliService.RestoreSchemaAsync(subProgress);
			// The sub-progress line is cleared after each CLI restore so no old detail stays on
			// the splash.
			subProgress.Report(string.Empty);
			if (schemaCreationResult.IsSuccess)
			{
				break;
			}
			resultErrorHandler.HandleSilently(schemaCreationResult);
			await OfferToChangeDbConnectionOrShutdown(alerts, "Databázi se nepodařilo vytvořit. Chcete přenastavit připojení k databázi, nebo zavřít aplikaci?", schemaCreationResult.ToString());
		}

		// DB created already, now check connection
		while (true)
		{
			progress.Report("Kontrola připojení k databázi");
			var isConnectedResult = await DbHelper.CheckConnectionAsync(DbHelper.GetConnectionString());
			if (isConnectedResult.IsSuccess)
			{
				break;
			}

			// Is not connected, has errors
			resultErrorHandler.HandleSilently(isConnectedResult);
			await OfferToChangeDbConnectionOrShutdown(alerts, "K databázi se nepodařilo připojit. Chcete přenastavit připojení k databázi, nebo zavřít aplikaci?", isConnectedResult.ToString());
		}

		// Connected to db already - Check Db data version
		while (true)
		{
			// A failed version lookup is only logged; the data is then restored because the
			// comparison below cannot match.
			var currentVersionResult = productVersionHelper.GetCurrentVersion();
			if (currentVersionResult.IsFailed)
			{
				resultErrorHandler.HandleSilently(currentVersionResult);
			}

			var dbDataVersionFromJson = databaseSettings.GetDataVersion();
			// No restore happens only when both versions are known and equal, for example a stored
			// version equal to the current product version.
			if (currentVersionResult.IsSuccess && dbDataVersionFromJson is not null && dbDataVersionFromJson == currentVersionResult.Value)
			{
				// Current versions match, data doesn't need to be recreated.
				// There is one possible issue now: What if there are two executables
				// with the same version, but with different data? Well that would be ok
				// in the desktop app, because it will just restore from backup. But the app
				// is not portable...
				break;
			}

			progress.Report("Nahrávání nových dat");
			var dataRestoreResult = await databaseCliService.RestoreDataAsync(subProgress);
			subProgress.Report(string.Empty);
			if (dataRestoreResult.IsSuccess)
			{
				if (currentVersionResult.IsSuccess)
				{
					// In the case that the currentVersion failed to resolve, we don't need to override the version and leave it missing.
					// This will trigger another data restore, but the data should be the same as saved in the backup
					databaseSettings.SetDataVersion(currentVersionResult.Value);
				}
				break;
			}

			resultErrorHandler.HandleSilently(dataRestoreResult);
			await OfferToChangeDbConnectionOrShutdown(alerts, "Nová data se nepodařilo nahrát. Chcete přenastavit připojení k databázi, nebo zavřít aplikaci?", dataRestoreResult.ToString());
		}

		// Connected to db - Check Db data
		while (true)
		{
			progress.Report("Kontrola integrity dat");
			var dbConsitencyResult = await DbHelper.CheckDataAsync();
			if (dbConsitencyResult.IsSuccess)
			{
				break;
			}

			// Could not pass consistency check.
			resultErrorHandler.HandleSilently(dbConsitencyResult);
			await OfferToChangeDbConnectionOrShutdown(alerts, "Databáze neprošla kontrolou integrity dat. Chcete přenastavit připojení k databázi, nebo zavřít aplikaci?", dbConsitencyResult.ToString());
		}
	}

	/// <summary>
	/// Yes opens the settings dialog modally and returns once it closes, so the calling loop
	/// retries with whatever the user changed; No shuts the application down.
	/// </summary>
	private async Task OfferToChangeDbConnectionOrShutdown(IAlerts alerts, string message, string details)
	{
		bool restoreDb = await alerts.DisplayAlert(message, details, Gen.splash_checkingDatabase_changeSettings, Gen.splash_checkingDatabase_closeApp);
		if (restoreDb)
		{
			var view = new Views.SettingsView(new SettingsViewModel());
			view.ShowDialog();
		}
		else
		{
			_app.Shutdown();
		}
	}

	/// <summary>
	/// Maps the parsed startup type to a view with its view model; any value not listed, Main
	/// included, gets MainView.
	/// </summary>
	private Interfaces.IInitializableView CreateView(StartupWindowType type, ZenrenexVersion version, LanguageCode lang)
	{
		Interfaces.IInitializableView view;

		switch (type)
		{
			case StartupWindowType.Predpisy:
				view = new Views.PredpisyView(new PredpisyViewModel(version, lang));
				break;

			case StartupWindowType.Obaly:
				view = new Views.ObalyVIew(new ObalyViewModel(version));
				break;

			case StartupWindowType.Prevodnik:
				view = new Views.PrevodnikView(new PrevodnikViewModel(version, lang), initializeFromBase: false);
				break;

			default:
				view = new Views.MainView(new MainViewModel(version, lang));
				break;
		}

		return view;
	}

	/// <summary>
	/// InitializeModel runs on the thread pool so the splash stays responsive during the long model
	/// load.
	/// </summary>
	private async Task PrepareView(Interfaces.IInitializableView view, DbContextOptions<PellatoContext>? dbOptions, IProgress<string> progress)
	{
		await Task.Run(async () =>
		{
			progress.Report(Gen.splash_loadingData);
			await view.InitializeModel();

			progress.Report(Gen.splash_openingMainView);
		});
	}

	/// <summary>
	/// Takes the item after the first "-s" as the window type and parses it ignoring case. For
	/// example, "-s obaly" gives Obaly. A lone "-s", or "-s" as the last argument, falls back to
	/// Main.
	/// </summary>
	private async Task<StartupWindowType> GetStartupWindowTypeFromArgs(string[] arguments)
	{
		return await Task.Run(() =>
		{
			if (arguments.Length >= 2 && // Make sure there's enough args for an actual startup definition
			arguments.Any(a => a == "-s")) // Make sure there is the startup key
			{
				// Array.IndexOf finds the first "-s", so later "-s" pairs are ignored.
				var startupIndex = Array.IndexOf(arguments, "-s");
				if (arguments.Length > startupIndex + 1) // Make the startup key isn't the last one
				{
					var startupWindowTypeString = arguments[startupIndex + 1]; // Get the next item after the key as the Startup window type
					try
					{
						Enum.TryParse<StartupWindowType>(startupWindowTypeString, true, out var res);
						return res;
					}
					catch (Exception e)
					{
						_logger.LogError(e, "Couldn't parse arguments");
					}
				}
			}

			return StartupWindowType.Main; // Default behaviour
		});
	}

	/// <summary>
	/// A language code found in the supported UI languages sets its specific culture; an unknown
	/// code keeps the current culture.
	/// </summary>
	private void SetCultureFromSettings(IAppSettings settings)
	{
		// Sets legacy culture info used mainly in Api requests
		// https://learn.microsoft.com/en-us/dotnet/core/runtime-config/globalization
		var wantedLangCode = settings.PrefferedLanguage.Value;

		var language = Language.SupportedUiLanguages.FirstOrDefault(a => a.Code == wantedLangCode);

		if (language is null)
		{
			TextLocalizer.HardSetCulture(System.Globalization.CultureInfo.CurrentCulture);
			return;
		}

		TextLocalizer.HardSetCulture(System.Globalization.CultureInfo.CreateSpecificCulture(language.CultureCode));
	}

	/// <summary>
	/// Each jump task starts this same executable with "-s &lt;type&gt;", which
	/// GetStartupWindowTypeFromArgs reads on the next launch to open that window directly.
	/// </summary>
	private void SetupJumplist()
	{
		// Create the Jump List.
		JumpList jumpList = new JumpList();
		// The path of the running executable, so the jump tasks start this same program.
		var appPath = Process.GetCurrentProcess().MainModule!.FileName!;

		// Add tasks to the Jump List.
		// Create a Jump Task.
		CreateJumpListItem(jumpList, appPath, Gen.a_title, StartupWindowType.Main);
		CreateJumpListItem(jumpList, appPath, Gen.p_title, StartupWindowType.Predpisy);
		CreateJumpListItem(jumpList, appPath, Gen.o_title, StartupWindowType.Obaly);

		// The converter task is added only when the licensed version supports the waste converter
		// feature.
		if (StaticConfig.IsFeatureSupported(VersionsSupportedByFeature.WasteConverter))
		{
			CreateJumpListItem(jumpList, appPath, Gen.wasteConverter_title, StartupWindowType.Prevodnik);
		}

		JumpList.SetJumpList(_app, jumpList);
	}

	private void CreateJumpListItem(JumpList jumpList, string appPath, string title, StartupWindowType startupWindowType)
	{
		// For example, StartupWindowType.Predpisy yields the arguments "-s Predpisy", which parse
		// back to the same value.
		var jumpTaskNew = new JumpTask
		{
			Title = title,
			ApplicationPath = appPath,
			Arguments = $"-s {startupWindowType}"
		};

		jumpList.JumpItems.Add(jumpTaskNew);
	}
}
