/*
 * A window for browsing items, either from a tree or from a search result list, with their content
 * shown in an HTML viewer. The constructor hands the viewer's scroll functions to the model so
 * that the model can steer scrolling. Picking an item in either list goes through
 * SelectPredpisAsync. A search pick also tells the viewer to search the current filter text on the
 * next load. Callers may initialize the model through InitializeModel before showing the window.
 * OnContentRendered then skips initialization, and closing passes the main window on before the
 * model is cleaned up.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Implementations;
using Pellato.Wpf.Windows;
using DarkHelpers;
using Logic.HelperModels.Dto;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for PredpisyView.xaml
/// </summary>
public partial class PredpisyView : ZenrenexWindowBase, Interfaces.IInitializableView
{
    private readonly PredpisyViewModel _model;
    /// <summary>
    /// Set by InitializeModel, so a render that follows an earlier explicit initialization does not
    /// start a second one.
    /// </summary>
    private bool _initialized = false;

    public PredpisyView(PredpisyViewModel model)
    {
        InitializeComponent();

        _model = model;
        this.DataContext = _model;

        _model.SetupScrollTo(TheDarkHtmlViewer.ScrollAsync);
        _model.SetupScrollOnNextLoad(TheDarkHtmlViewer.ScrollOnNextLoad);
        _model.SetupSaveScrollPosition(TheDarkHtmlViewer.SaveScrollPositionForNextLoadAsync);
    }

    public async Task InitializeModel()
    {
        // Set before the await so that a render arriving while initialization is still running
        // also skips it.
        _initialized = true;
        await _model.InitializeAsync();
    }

    public bool IsSupported()
    {
        return _model.IsSupported();
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);

        if (!_initialized)
            await InitializeModel();
    }

    protected override async void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // Done before the awaited cleanup, while the close is still being handled synchronously.
        DesktopNavigationService.PassTheMainWindow(this);
        await _model.CleanupAsync();
    }

    private void MenuItem_Print(object sender, RoutedEventArgs e)
    {
        this.TheDarkHtmlViewer.PrintCommand?.Execute(null);
    }

    /// <summary>
    /// This handler and the unchecked handler below mirror each other, so exactly one of the search
    /// panel and the tree is visible.
    /// </summary>
    private void SearchToggle_OnChecked(object sender, RoutedEventArgs e)
    {
        SearchPanel.Visibility = Visibility.Visible;
        TreeView01.Visibility = Visibility.Collapsed;
    }

    private void SearchToggle_OnUnchecked(object sender, RoutedEventArgs e)
    {
        SearchPanel.Visibility = Visibility.Collapsed;
        TreeView01.Visibility = Visibility.Visible;
    }

    private async void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Null or non-PredpisDto values, such as when a selection is cleared, are ignored.
        if (e.NewValue is PredpisDto tree)
            await _model.SelectPredpisAsync(tree);
    }

    private void FrameworkElement_OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
    {
        //https://stackoverflow.com/a/22921624
        e.Handled = true;
    }

    private void TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e) 
    {
        //https://stackoverflow.com/a/22921624
        e.Handled = true;
    }

    private async void SearchResults_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (SearchResultsList.SelectedItem is PredpisDto item)
        {
            // Issued before the selection so that the pending search is in place when the chosen
            // item's content loads.
            this.TheDarkHtmlViewer.SearchOnNextLoadCommand.TryExecute(_model.Searcher.Filter);
            await _model.SelectPredpisAsync(item);
        }
    }

    protected override void ViewCleanup()
    {
        this.TheDarkHtmlViewer.Cleanup();
    }
}
