/*
 * Window that lists ErgViewModel items and shows the chosen one in an HTML viewer, with a toggle
 * that swaps the list for a search panel. Picks from either list go through the model's
 * LoadItemCommand, and search picks first hand the current filter to the viewer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using DarkHelpers;
using Logic.HelperModels.Dto;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for ErgWindow.xaml
/// </summary>
public partial class ErgWindow : ZenrenexWindowBase
{
    private readonly ErgViewModel _model;

    public ErgWindow(ErgViewModel model)
    {
        InitializeComponent();
        
        _model = model;
        DataContext = _model;
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        await _model.InitializeAsync();
    }

    private void SearchToggle_OnChecked(object sender, RoutedEventArgs e)
    {
        // The search panel and the list take turns, so only one is shown at a time; Hidden keeps
        // each one's layout slot.
        SearchPanel.Visibility = Visibility.Visible;
        ListView.Visibility = Visibility.Hidden;
    }
    
    private void SearchToggle_OnUnchecked(object sender, RoutedEventArgs e)
    {
        SearchPanel.Visibility = Visibility.Hidden;
        ListView.Visibility = Visibility.Visible;
    }
    
    private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (ListView.SelectedItem is not ErgDto selectedErg) return;
        
        _model.LoadItemCommand.Execute(selectedErg);
    }
    
    private void SearchResults_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (SearchResultsList.SelectedItem is not ErgDto selectedErg) return;
        // The filter goes to the viewer before the load, so it is already there when the selected
        // item's content arrives.
        TheDarkHtmlViewer.SearchOnNextLoadCommand.TryExecute(_model.Searcher.Filter);
        _model.LoadItemCommand.TryExecute(selectedErg);
    }

    private void BtnPrint(object sender, RoutedEventArgs e)
    {
        TheDarkHtmlViewer.PrintCommand.TryExecute(null);
    }
    
    protected override void ViewCleanup()
    {
        TheDarkHtmlViewer.Cleanup();
    }
}
