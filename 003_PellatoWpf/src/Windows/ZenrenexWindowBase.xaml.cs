using Logic.Config;
using Logic.ViewModels;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace Pellato.Wpf.Windows;

/// <summary>
/// Base window that opens centered, fits its minimum size to the screen after the first render, and
/// runs ViewCleanup when closing.
/// </summary>
public class ZenrenexWindowBase : Window
{
	protected BaseViewModel _viewModel;

	public ZenrenexWindowBase()
	{
		WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
	}

	protected override void OnContentRendered(EventArgs e)  // this is after the window is loaded, contrary to OnSourceInitialized which is before the window is loaded
	{
		base.OnContentRendered(e);
		// Runs after rendering, so the actual screen and window sizes are known.
		this.EnsureMinSizeFitsScreen();
	}

	protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
	{
		base.OnClosing(e);
		this.ViewCleanup();
	}

	protected virtual void ViewCleanup()
	{
	}
}
