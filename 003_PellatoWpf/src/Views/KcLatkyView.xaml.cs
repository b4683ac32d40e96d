/*
 * Window that binds to a KcLatkyViewModel and starts the model's initialization once its content
 * is first rendered.
 */
using System;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for KcLatkyView.xaml
/// </summary>
public sealed partial class KcLatkyView : ZenrenexWindowBase
{
    public KcLatkyView(KcLatkyViewModel model)
    {
        InitializeComponent();
        
        this._viewModel = model;
        DataContext = this._viewModel;
    }

    /// <summary>
    /// The render event returns before initialization has finished.
    /// </summary>
    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        await _viewModel.InitializeAsync();
    }
}
