/*
 * Window that shows MdViewModel items in an HTML viewer. Items are chosen from a tree or, when the
 * search toggle is on, from a search result list that takes the tree's place. Both paths load
 * through LoadItemCommand, and a language list switches the model's current language.
 */
using System;
using System.Windows;
using Pellato.Wpf.Windows;
using DarkHelpers;
using Logic.HelperModels.Dto;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

public partial class MdView : ZenrenexWindowBase
{
    private readonly MdViewModel _model;

    public MdView(MdViewModel model)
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
        SearchPanel.Visibility = Visibility.Visible;
        // The tree and the search panel swap, so only one is visible at a time.
        TreeView01.Visibility = Visibility.Hidden;
    }

    private void SearchToggle_OnUnchecked(object sender, RoutedEventArgs e)
    {
        SearchPanel.Visibility = Visibility.Hidden;
        TreeView01.Visibility = Visibility.Visible;
    }

    private void SearchResults_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        if (SearchResultsList.SelectedItem is not MdModel selectedErg) return;
        // The filter goes to the viewer before the load, so it is in place when the item's content
        // arrives.
        TheDarkHtmlViewer.SearchOnNextLoadCommand.TryExecute(_model.Searcher.Filter);
        _model.LoadItemCommand.TryExecute(selectedErg);
    }
    
    private void BtnPrint_Click(object sender, RoutedEventArgs e)
    {
        TheDarkHtmlViewer.PrintCommand.TryExecute(null);
    }

    private void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (e.NewValue is not MdModel mdModel) return;
        // Header nodes only group entries and load nothing.
        if (mdModel.IsHeader) return;

        _model.LoadItemCommand.Execute(e.NewValue);
    }

    protected override void ViewCleanup()
    {
        TheDarkHtmlViewer.Cleanup();
    }

    private void lbLang_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        // Only the first newly added language string is used; deselections add nothing and return
        // here.
        if (e.AddedItems.Count == 0) return;
        if (e.AddedItems[0] is not string ce) return;
        _model.ChangeCurrentMdLanguageCommand.TryExecute(
            ce);
    }
}
