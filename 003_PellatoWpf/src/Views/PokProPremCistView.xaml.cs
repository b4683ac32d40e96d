/*
 * A window that binds to its model and lets the model load data after the first render and release
 * its resources on closing. The print button and the view cleanup hook are both forwarded to the
 * embedded HTML viewer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

public partial class PokProPremCistView : ZenrenexWindowBase
{
    public PokProPremCistView(PokProPremCistViewModel model)
    {
        InitializeComponent();

        _viewModel = model;
        this.DataContext = _viewModel;
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);

        await _viewModel.InitializeAsync();
    }

    /// <summary>
    /// The window does not wait for CleanupAsync to complete, because this override is async void
    /// and the close continues once the first await yields.
    /// </summary>
    protected override async void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        await _viewModel.CleanupAsync();
    }

    private void ButtonPrint_Click(object sender, RoutedEventArgs e)
    {
        // A null PrintCommand makes the click do nothing.
        this.TheDarkHtmlViewer.PrintCommand?.Execute(null);
    }

    protected override void ViewCleanup()
    {
        this.TheDarkHtmlViewer.Cleanup();
    }
}
