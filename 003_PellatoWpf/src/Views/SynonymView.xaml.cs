using System;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for SynonymView.xaml
/// </summary>
public sealed partial class SynonymView : ZenrenexWindowBase
{
    public SynonymView(SynonymViewModel model)
    {
        InitializeComponent();
        // _viewModel is set before DataContext so bindings resolve against the model.
        _viewModel = model;
        DataContext = _viewModel;
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);

        // Loaded after the first render, so the window shows before the data.
        await _viewModel.InitializeAsync();
    }
}
