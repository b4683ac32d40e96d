using System;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

public sealed partial class KcView : ZenrenexWindowBase
{
    public KcView(KcViewModel model)
    {
        InitializeComponent();

        this._viewModel = model;
        DataContext = this._viewModel;
    }
    
    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        await _viewModel.InitializeAsync();
    }

    private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Header nodes only group entries, so only leaf codes change the selection. The cast
        // relies on _viewModel being the KcViewModel set in the constructor.
        if (e.NewValue is TankCodeThing { isHeader: false }
            tankCodeThing)
            (_viewModel as KcViewModel)!.SelectedAllTank = tankCodeThing.Name;
    }

    // Disables the scroll bar from jumping suddenly on each new item selection
    // This behavior is disabled for TreeViewItems only
    private void TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
    {
        e.Handled = true;
    }
}
