using System.Windows;

namespace Pellato.Wpf;

/// <summary>
/// Public, because <see cref="Startup"/> takes it in its public constructor.
/// </summary>
public partial class App : Application
{
	/// <summary>
	/// Startup prepares everything while the splash is shown; the action it returns opens the start
	/// window (or shuts down).
	/// </summary>
	protected override async void OnStartup(StartupEventArgs e)
	{
		base.OnStartup(e);

		var startup = new Startup(this);
		var launchAction = await startup.PrepareLaunchAction(e);
		launchAction();
	}
}
