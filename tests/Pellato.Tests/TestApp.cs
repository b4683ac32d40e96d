/*
 * Builds one set of services shared by every test that runs the program's logic against a test
 * database, and resets that set before each test. Start points configuration at the database and
 * registers the services the first time through RegisterServices. On every call it then clears
 * what earlier tests recorded or changed: alert answers, settings, navigation calls, sent messages
 * and message subscribers. Tests use the public static properties to choose answers (Answer,
 * Button, OpenPath) and to check what was shown, navigated, saved or sent. Every path setting
 * points into one temporary folder, created the first time services are registered.
 */
using System.Reflection;

using FluentResults;

using Logic.Config;
using Logic.Features.Backup;
using Logic.Features.Drawing;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Helpers.CodeLoading;
using Logic.Helpers.Search;
using Logic.Services;
using Logic.Services.Abstractions;
using Logic.Services.Cryptography;

using DarkHelpers.Abstractions;

using Microsoft.Extensions.Logging.Abstractions;

namespace Pellato.Tests;

/// <summary>
/// Registers the program's services the way Startup does, in the demo edition (version 0), with
/// recording stand-ins for what only the WPF program can show (windows, dialogs, files, browser).
/// </summary>
public static class TestApp
{
	/// <summary>
	/// These stay null until the first Start call, which sets them once in RegisterServices; later
	/// calls reuse the same instances.
	/// </summary>
	public static Navigation Navigator { get; private set; } = null!;
	public static Alerts AlertsService { get; private set; } = null!;
	public static Files FileHandler { get; private set; } = null!;
	public static Communicator CommunicatorService { get; private set; } = null!;
	public static AppSettings Settings { get; private set; } = null!;
	public static string Folder { get; private set; } = null!;

	/// <summary>
	/// Points the program at the test's database and starts it in the demo edition. The services are
	/// created on the first call only, because some of the program's classes keep the ones they
	/// resolved first in static fields.
	/// </summary>
	public static void Start(DatabaseFixture database)
	{
		database.Use();
		StaticConfig.Init(new StaticConfigOptions
		{
			RuleType = Constants.RuleTypeZenrenex,
			AppCodeName = "PellatoTests",
			AppDisplayName = "Pellato Tests",
			Version = 0
		});
		// A null Settings means services have not been registered yet, so this check makes
		// registration happen once per process.
		if (Settings is null)
			RegisterServices();
		// With these values, questions are answered yes and action sheets return their cancel text
		// until a test sets something else.
		AlertsService.Answer = true;
		AlertsService.Button = null;
		AlertsService.Shown.Clear();
		// Settings that tests change go back to the program's defaults.
		foreach (var setting in typeof(AppSettings).GetProperties().Select(a => a.GetValue(Settings)).OfType<IAppSetting>())
			setting.GetType().GetMethod("Clear")!.Invoke(setting, null);
		// Clearing the settings also resets the path settings, so they are pointed back into the
		// test folder before saving.
		SetPaths(Settings);
		// Writes the reset settings to settings.xml in the test folder.
		Settings.Save();
		Navigator.Calls.Clear();
		CommunicatorService.Sent.Clear();
		// The view models of earlier tests never unsubscribe; drop them so only this test's ones get its messages.
		CommunicatorService.Unsubscribe();
		// The searcher keeps the matters it loaded, so each database gets a new one.
		DI.RegisterSingleton<IMatterSearcher>(new MatterSearcher(TimeSpan.Zero));
	}

	private static void RegisterServices()
	{
		// The logger factory comes first because the serializer, settings and backup service below
		// each take a logger from DI.GetLogger.
		DI.RegisterLogger(NullLoggerFactory.Instance);
		PlatformConfig.Init(false);
		// Folder must be set before Load, because Load hands SetPaths the settings and SetPaths
		// reads Folder.
		Folder = Directory.CreateTempSubdirectory("pellato-tests").FullName;

		AlertsService = new Alerts();
		// AppSettings and the IResultErrorHandler registration share this handler, so result
		// errors from either end up in AlertsService.Shown.
		var resultErrorHandler = new ResultErrorHandler(AlertsService);
		DI.RegisterSingleton<ICryptor, AesCryptor>();
		var serializer = new AppSettingSerializer(DI.GetLogger<AppSettingSerializer>());
		DI.RegisterSingleton(serializer);
		Settings = new AppSettings(new XmlSettingsStore(Path.Combine(Folder, "settings.xml"), DI.GetLogger<XmlSettingsStore>()), resultErrorHandler, DI.GetLogger<AppSettings>());
		Settings.Load(SetPaths);
		// This runs after Load so that both arguments are the CSS path inside the test folder.
		RuntimeTemplater.Models.BaseModel.Init(Settings.CssPath.Value, Settings.CssPath.Value);
		DI.RegisterSingleton<IAppSettings>(Settings);
		DI.RegisterSingleton<IDatabaseSettings>(new DatabaseSettings(serializer));

		// DispatchProxy.Create builds a runtime type that derives from Navigation and implements
		// INavigationService; the cast gives tests access to Calls.
		Navigator = DispatchProxy.Create<INavigationService, Navigation>() as Navigation ?? throw new InvalidOperationException();
		FileHandler = new Files();
		CommunicatorService = new Communicator();
		// An exception passed to the task error handler is thrown again, so it surfaces in the
		// test rather than being dropped.
		DI.RegisterSingleton<ITaskErrorHandler>(new Rethrow());
		// Navigation does not implement INavigationService at compile time, so the cast goes
		// through object; the runtime proxy does implement it.
		DI.RegisterSingleton<INavigationService>((INavigationService)(object)Navigator);
		DI.RegisterSingleton<IAlerts>(AlertsService);
		DI.RegisterSingleton<ICommunicator<CommunicatorMessage>>(CommunicatorService);
		DI.RegisterSingleton<IDistancesDrawer, SkiaDistancesDrawer>();
		DI.RegisterSingleton<IVehicleMarksDrawer, SkiaVehicleMarksDrawer>();
		DI.RegisterSingleton<IImageCombiner, SkiaImageCombiner>();
		DI.RegisterSingleton<IThemer>(new Themer());
		DI.RegisterSingleton<IFileHandler>(FileHandler);
		DI.RegisterSingleton<IDateTimeProvider, DefaultDateTimeProvider>();
		DI.RegisterSingleton<IUrlOpener>(new Urls());
		DI.RegisterSingleton<IAppRestarter>(new Restarter());
		DI.RegisterSingleton<IPlatformCodeSections, DesktopCodeSections>();
		DI.RegisterSingleton<IJsonBackupService>(new JsonBackupService(DI.GetLogger<JsonBackupService>()));
		DI.RegisterSingleton<IResultErrorHandler>(resultErrorHandler);
		DI.RegisterSingleton<IProductVersionHelper>(new ProductVersion());
	}

	/// <summary>
	/// This runs both as the Load callback and after each reset. Directory settings become the
	/// folder itself, and the backup and database files get fixed names inside it.
	/// </summary>
	private static void SetPaths(AppSettings s)
	{
		foreach (var path in new[] { s.ImagesForAppPath, s.ImagesForHtmlPath, s.CssPath, s.DocsPath, s.LogsPath, s.PostgreBinDirPath })
			path.Set(Folder);
		s.PostgreSchemaBackupFilePath.Set(Path.Combine(Folder, "schema.backup"));
		s.PostgreDataBackupFilePath.Set(Path.Combine(Folder, "data.backup"));
		s.DatabaseFilePath.Set(Path.Combine(Folder, "pellato.db"));
	}

	/// <summary>Records every navigation call: the method's name and its arguments.</summary>
	public class Navigation : DispatchProxy
	{
		public List<(string Method, object?[] Args)> Calls { get; } = [];

		/// <summary>
		/// Enumerable.Last throws if the method was never called; otherwise this returns the
		/// arguments of the most recent call.
		/// </summary>
		public object?[] Last(string method) => Calls.Last(a => a.Method == method).Args;

		/// <summary>
		/// Every call is recorded, then the method returns an empty value that matches its return
		/// type, so awaiting callers carry on.
		/// </summary>
		protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
		{
			Calls.Add((targetMethod!.Name, args ?? []));
			var type = targetMethod.ReturnType;
			if (type == typeof(Task)) return Task.CompletedTask;
			// For Task<T> the proxy builds Task.FromResult<T> by reflection with T's default
			// value: Task<bool> gives a completed task holding false, and Task<string> one holding
			// null.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
				return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0])
					.Invoke(null, [type.GetGenericArguments()[0].IsValueType ? Activator.CreateInstance(type.GetGenericArguments()[0]) : null]);
			// A void method gets null, and any other value type gets its default, such as 0 for
			// int.
			return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
		}
	}

	/// <summary>Answers every question with <see cref="Answer"/> and keeps what was shown.</summary>
	public class Alerts : IAlerts
	{
		public bool Answer { get; set; } = true;
		public string? Button { get; set; }
		public List<string> Shown { get; } = [];

		/// <summary>
		/// Only the message text is recorded; the title and button text are ignored.
		/// </summary>
		public Task DisplayAlert(string title, string text, string ok) { Shown.Add(text); return Task.CompletedTask; }
		public Task DisplayError(string title, string text, string ok) { Shown.Add(text); return Task.CompletedTask; }
		public Task<bool> DisplayAlert(string title, string text, string ok, string cancel) { Shown.Add(text); return Task.FromResult(Answer); }
		/// <summary>
		/// With Button null the cancel text comes back. Action sheets are not added to Shown.
		/// </summary>
		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
			=> Task.FromResult(Button ?? cancel);
	}

	/// <summary>Saves into the test folder instead of asking the user for a path.</summary>
	public class Files : IFileHandler
	{
		public string? LastSaved { get; private set; }
		public string? OpenPath { get; set; }

		public Task AskToOpenFileAsync(string filePath) => Task.CompletedTask;
		public void OpenFileWithDefaultProgram(string filePath) { }
		/// <summary>
		/// With no OpenPath set, this fails with "cancelled", the same as a user closing the
		/// dialog.
		/// </summary>
		public Result<string> OpenJson(OpenFileOptions? options = default) => OpenPath is null ? Result.Fail("cancelled") : Result.Ok(OpenPath);
		public Task<Result> SaveDocxAsync(SaveFileOptions? options = default) => Save(options, ".docx");
		public Task<Result> SaveJsonAsync(SaveFileOptions? options = default) => Save(options, ".json");
		public Task<Result> SavePdfAsync(SaveFileOptions? options = default) => Save(options, ".pdf");
		public Result PrintPdf(string pdfFilePath) => Result.Ok();

		private async Task<Result> Save(SaveFileOptions? options, string extension)
		{
			// With no options this gives file.pdf in the test folder; with
			// FileNameWithoutExtension "report" and SaveDocxAsync it gives report.docx.
			LastSaved = Path.Combine(Folder, (options?.FileNameWithoutExtension ?? "file") + extension);
			// The callback receives the chosen path and is awaited before Ok is returned, so
			// anything it writes is finished when the save completes.
			if (options?.Callback is not null)
				await options.Callback(LastSaved);
			return Result.Ok();
		}
	}

	/// <summary>Hands each message to the subscribed view models, as the program's communicator does.</summary>
	public class Communicator : ICommunicator<CommunicatorMessage>
	{
		public List<CommunicatorMessage> Sent { get; } = [];
		public event EventHandler<CommunicatorMessage>? RecieveMessage;
		/// <summary>
		/// Assigning null removes every handler at once.
		/// </summary>
		public void Unsubscribe() => RecieveMessage = null;

		public Task SendMessage(CommunicatorMessage message)
		{
			Sent.Add(message);
			// Handlers run synchronously, so they have all finished before SendMessage returns its
			// completed task.
			RecieveMessage?.Invoke(this, message);
			return Task.CompletedTask;
		}
	}

	private class Rethrow : ITaskErrorHandler
	{
		public void Handle(Exception ex) => throw ex;
	}

	private class Themer : IThemer
	{
		/// <summary>
		/// Until SetTheme is called, this holds the enum's default value.
		/// </summary>
		private ThemeOption _theme;
		public void SetTheme(ThemeOption theme) => _theme = theme;
		public ThemeOption GetCurrentTheme() => _theme;
	}

	private class Urls : IUrlOpener
	{
		public Task Open(string url) => Task.CompletedTask;
	}

	private class Restarter : IAppRestarter
	{
		/// <summary>
		/// Quit does nothing, and this reports quitting as unsupported.
		/// </summary>
		public bool IsQuitSupported() => false;
		public void Quit() { }
	}

	private class ProductVersion : IProductVersionHelper
	{
		/// <summary>
		/// Both methods report a fixed 1.0.0.
		/// </summary>
		public string GetCurrentVersionString() => "1.0.0";
		public Result<Version> GetCurrentVersion() => Result.Ok(new Version(1, 0, 0));
	}
}
