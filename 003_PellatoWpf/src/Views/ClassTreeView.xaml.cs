/*
 * Window that binds to a ClassTreeViewModel, loads it after the first render, cleans it up on
 * closing and prints or cleans up its HTML viewer.
 */
using System;
using System.Windows;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

public partial class ClassTreeView : ZenrenexWindowBase
{
    public ClassTreeView(ClassTreeViewModel model)
    {
        InitializeComponent();
        
        this._viewModel = model;
        DataContext = this._viewModel;
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        // Runs after the first render, so the window appears before the model's data loads.
        await _viewModel.InitializeAsync();
    }
    
    protected override async void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        base.OnClosing(e);
        // Cleanup starts after the base closing logic, and the close does not wait for it to
        // finish.
        await _viewModel.CleanupAsync();
    }

    private void BtnPrint_Click(object sender, RoutedEventArgs e)
    {
        TheDarkHtmlViewer.PrintCommand?.Execute(null);
    }

    protected override void ViewCleanup()
    {
        TheDarkHtmlViewer.Cleanup();
    }
}
