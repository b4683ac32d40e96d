/*
 * A window that uses the given model as its binding context and asks the model to load its data
 * once the window's content has first been rendered.
 */
using System;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for PodlimitView.xaml
/// </summary>
public sealed partial class PodlimitView : ZenrenexWindowBase
{
    public PodlimitView(PodlimitViewModel model)
    {
        InitializeComponent();

        _viewModel = model;
        this.DataContext = _viewModel;
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);

        // Runs only after the base handler, so the window is already drawn while loading proceeds.
        await _viewModel.InitializeAsync();
    }
}
