/*
 * A window that binds to its model, loads the model's data after the first render and starts the
 * model's cleanup when the window begins to close.
 */
using System;
using System.ComponentModel;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for PozNaKonstView.xaml
/// </summary>
public partial class PozNaKonstView : ZenrenexWindowBase
{
    public PozNaKonstView(PozNaKonstViewModel model)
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

    protected override async void OnClosing(CancelEventArgs e)
    {
        // The base handler runs first, so its handling of the close is done before the model's
        // cleanup starts.
        base.OnClosing(e);

        await _viewModel.CleanupAsync();
    }
}
