using System;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Logic.HelperModels;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for ZkusTlakView.xaml
/// </summary>
public partial class ZkusTlakView : ZenrenexWindowBase
{
    public ZkusTlakView(ZkusTlakViewModel model)
    {
        InitializeComponent();
        // _viewModel is set before DataContext so bindings resolve against the model.
        _viewModel = model;
        DataContext = _viewModel;
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        // Loaded after the first render so the window appears before the data arrives.
        await _viewModel.InitializeAsync();
    }

    private void ButtonPrint_Click(object sender, RoutedEventArgs e)
    {
        // Does nothing if the viewer exposes no print command.
        TheDarkHtmlViewer.PrintCommand?.Execute(null);
    }

    protected override void ViewCleanup()
    {
        // Releases the HTML viewer when this view is cleaned up.
        TheDarkHtmlViewer.Cleanup();
    }
}
