/*
 * Provides the shared base for view models: observable IsBusy and Title, lazily resolved services,
 * link routing, a feature-support check and lifecycle hooks. Each service sits behind a Lazy that
 * calls DI.Resolve only on first read of its property, so building a view model resolves nothing.
 * Derived classes override GetSupportedVersions, InitializeAsync, UseBeforeExit, BeforeExitAsync
 * and CleanupAsync; the defaults do nothing and report false.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using DarkHelpers.Abstractions;
using Logic.Config;
using Logic.Features.Drawing;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Abstractions;

namespace Logic.ViewModels;

public abstract partial class BaseViewModel : ObservableObject
{
	/// <summary>
	/// The Lazy built from a factory uses its default thread-safe mode, so concurrent first reads
	/// run the factory once per instance.
	/// </summary>
	private readonly Lazy<IResultErrorHandler> _resultErrorHandler = new(() => DI.Resolve<IResultErrorHandler>());
	private readonly Lazy<ITaskErrorHandler> _taskErrorHandler = new(() => DI.Resolve<ITaskErrorHandler>());
	private readonly Lazy<ICryptor> _cryptor = new(() => DI.Resolve<ICryptor>());
	private readonly Lazy<IAlerts> _alerts = new(() => DI.Resolve<IAlerts>());
	private readonly Lazy<INavigationService> _navigationService = new(() => DI.Resolve<INavigationService>());
	private readonly Lazy<ICommunicator<CommunicatorMessage>> _communicator = new(() => DI.Resolve<ICommunicator<CommunicatorMessage>>());
	private readonly Lazy<IThemer> _themer = new(() => DI.Resolve<IThemer>());
	private readonly Lazy<IDistancesDrawer> _distancesDrawer = new(() => DI.Resolve<IDistancesDrawer>());
	private readonly Lazy<Features.Settings.IAppSettings> _settings = new(() => DI.Resolve<Features.Settings.IAppSettings>());
	[ObservableProperty]
	private bool _isBusy;
	[ObservableProperty]
	private string _title;

	public IResultErrorHandler ResultErrorHandlerService => _resultErrorHandler.Value;
	public ITaskErrorHandler TaskErrorHandlerService => _taskErrorHandler.Value;
	public ICryptor CryptorService => _cryptor.Value;
	public IAlerts AlertsService => _alerts.Value;
	public INavigationService NavigatorService => _navigationService.Value;
	public ICommunicator<CommunicatorMessage> CommunicatorService => _communicator.Value;
	public IThemer ThemerService => _themer.Value;
	public IDistancesDrawer DistancesDrawerService => _distancesDrawer.Value;
	public Features.Settings.IAppSettings SettingsService => _settings.Value;
	/// <summary>
	/// Each read asks the settings again and nothing is cached, so a changed preference shows up on
	/// the next read.
	/// </summary>
	public HelperModels.ZenrenexVersion CurrentZenrenexVersion => _settings.Value.GetPrefferedVersion();
	public HelperModels.LanguageCode CurrentLanguage => _settings.Value.PrefferedLanguage.Value;

	protected BaseViewModel()
	{ }

	/// <summary>
	/// Classifies the link, then either hands it to customAction, if its type is listed, or sends
	/// it through the communicator. With an empty type list, Any is false and every link is sent. A
	/// null customAction turns a listed type into a no-op.
	/// </summary>
	protected async Task LinkClickedAsync(string link, ICommunicator<CommunicatorMessage> communicator, HelperModels.ZenrenexVersion version, HelperModels.LanguageCode lang, Action<string> customAction, bool important, params BrowserLinkType[] typesForCustomAction)
	{
		var linkType = Common.GetBrowserLinkType(link);
		if (typesForCustomAction.Any(a => a == linkType))
			customAction?.Invoke(link);
		else
			await communicator.SendMessage(new CommunicatorMessage(linkType, version, lang, link, important));
	}

	/// <summary>
	/// Passes a null action and no types, so every link goes to the communicator.
	/// </summary>
	protected async Task LinkClickedAsync(string link, ICommunicator<CommunicatorMessage> communicator, HelperModels.ZenrenexVersion version, HelperModels.LanguageCode lang, bool important)
		=> await LinkClickedAsync(link, communicator, version, lang, null, important);

	public bool IsSupported()
		=> StaticConfig.IsFeatureSupported(GetSupportedVersions());

	/// <summary>
	/// The default, VersionsSupportedByFeature.Any, applies to features not tied to particular
	/// versions.
	/// </summary>
	protected virtual PellaToVersion[] GetSupportedVersions()
		=> VersionsSupportedByFeature.Any;

	public virtual Task InitializeAsync()
		=> Task.CompletedTask;

	/// <summary>
	/// False by default, paired with BeforeExitAsync, which returns false unless overridden.
	/// </summary>
	public virtual bool UseBeforeExit()
		=> false;

	public virtual Task<bool> BeforeExitAsync()
		=> Task.FromResult(false);

	public virtual Task CleanupAsync()
		=> Task.CompletedTask;
}
