/*
 * Main window that turns UI events into MainViewModel state. Picks from the search list, from the
 * autocomplete box or by pressing Enter set CurrentZenrenex. Tab selections choose code sections
 * and trigger a matter load. The autocomplete source keeps its own searcher, which is loaded after
 * the model initializes. Window height sets one UI scale that is shared by the layout transform
 * and by the three HTML displays, and those displays are also cleaned up with the view.
 * Initialization happens once, either through InitializeModel or on the first render.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pellato.Wpf.Implementations;
using Pellato.Wpf.Interfaces;
using Pellato.Wpf.Search;
using Pellato.Wpf.Windows;
using DarkHelpers;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Helpers.CodeLoading;
using Logic.ViewModels;
using MaterialDesignExtensions.Controls;
using Clipboard = System.Windows.Clipboard;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using Keyboard = System.Windows.Input.Keyboard;
using ListBox = System.Windows.Controls.ListBox;
using ListView = System.Windows.Controls.ListView;
using MenuItem = System.Windows.Controls.MenuItem;
using userCtrl = System.Windows.Controls;

namespace Pellato.Wpf.Views;

/// <summary>
/// Interaction logic for MainView.xaml
/// </summary>
public partial class MainView : ZenrenexWindowBase, IInitializableView
{
    /// <summary>
    /// Data source for the autocomplete box; the Enter key handler also reads its MatterSearcher's
    /// filtered results.
    /// </summary>
    public ZenrenexAutocompleteSource ZenrenexAutocompleteSource { get; set; } = new();
    /// <summary>
    /// True once InitializeModel has begun, whether it was called from outside or from
    /// OnContentRendered.
    /// </summary>
    private bool _initialized;
    private readonly MainViewModel _model;

    public MainView(MainViewModel model)
    {
        InitializeComponent();
        _model = model;
        DataContext = model;
        // The list and the autocomplete search their own searcher, so it follows the shown version.
        _model.Versioner.CurrentVersionChanged += async (_, _) => await ZenrenexAutocompleteSource.LoadDataAsync(_model.Versioner.CurrentVersion);
    }

    public async Task InitializeModel()
    {
        // Set before the awaits, so a render that arrives while this is still running does not
        // start a second initialization.
        _initialized = true;
        await _model.InitializeAsync();
        // Loads autocomplete data for whichever version the model holds after its own
        // initialization.
        await ZenrenexAutocompleteSource.LoadDataAsync(_model.Versioner.CurrentVersion);
    }

    public bool IsSupported()
    {
        return _model.IsSupported();
    }

    protected override async void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        if (!_initialized) await InitializeModel();
        LocalizeMainMenu();
    }

    protected override async void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        // The window is handed to DesktopNavigationService before the model cleanup starts.
        DesktopNavigationService.PassTheMainWindow<MainView>(this);
        await _model.CleanupAsync();
    }

    private void SearchListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Accepts only a single newly added item; multi-item changes and deselections are ignored.
        if (e.AddedItems.Count != 1) return;
        if (e.AddedItems[0] is not DecryptableZenrenex zenrenex) return;

        _model.CurrentZenrenex = zenrenex;
    }

    private void PodmOznaceniVozidla_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Marked handled so that this selection change does not also reach outer selection
        // handlers.
        e.Handled = true;
        if (e.AddedItems.Count <= 0) return;
        if (e.AddedItems[0] is not OznVozDto selectedOznaceniVozidla) return;

        _model.PodmOznaceniVozidelCommand.Execute(selectedOznaceniVozidla);
    }

    private void LocalizeMainMenu()
    {
        foreach (var item in TheMainMenu.Items)
            if (item is MenuItem menuItem)
                LocalizeMenuItem(menuItem);
    }

    private void LocalizeMenuItem(MenuItem menuItem)
    {
        // The Tag holds the localization key in the "main" group; items without a Tag keep their
        // XAML header.
        if (!string.IsNullOrEmpty(menuItem.Tag?.ToString()))
            menuItem.Header = _model.GetLocalizedString(menuItem.Tag?.ToString(), "main");

        // Recurses into submenus, so nested items at any depth are localized.
        if (menuItem.HasItems)
            foreach (var item in menuItem.Items)
                if (item is MenuItem childMenuItem)
                    LocalizeMenuItem(childMenuItem);
    }

    private void AutocompleteSearch_SelectedItemChanged(object sender, SelectedItemChangedEventArgs args)
    {
        if (args.SelectedItem is null) return;
        if (args.SelectedItem is not DecryptableZenrenex zenrenex) return;

        _model.CurrentZenrenex = zenrenex;
        // Resets the box for the next search; if this raises the event again with a null item, the
        // first check returns early.
        AutocompleteSearch.SelectedItem = null;
        AutocompleteSearch.SearchTerm = null;
    }

    private void AutocompleteSearch_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter) return;
        // Enter takes the first filtered result; when nothing matches, no state changes.
        var zenrenex = ZenrenexAutocompleteSource.MatterSearcher.FilteredData.FirstOrDefault();
        if (zenrenex is null) return;

        _model.CurrentZenrenex = zenrenex;
        AutocompleteSearch.SelectedItem = null;
        AutocompleteSearch.SearchTerm = null;
        Keyboard.ClearFocus();
    }

    protected override void ViewCleanup()
    {
        HtmlDisplayChem.Cleanup();
        HtmlDisplayImdg.Cleanup();
        HtmlDisplayLeak.Cleanup();
    }

    private void mainTabsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender != mainTabsListBox) return;
        // _model is assigned after InitializeComponent, so a selection raised while the XAML loads
        // would otherwise find it null.
        if (_model is null) return;

        var index = mainTabsListBox.SelectedIndex;
        // Maps tabs to sections by index: 0 main, 1 chem, 2 IMDG, 3 distances. Index -1 (no
        // selection) or any extra tab yields null, and nothing changes.
        var newSelection = index switch
        {
            0 => _model.CodeSections.Main_Zenrenex,
            1 => _model.CodeSections.Main_Chem,
            2 => _model.CodeSections.Main_Imdg,
            3 => _model.CodeSections.Main_Distances,
            _ => null
        };
        if (newSelection is null) return;
        
        // Exactly one main section is selected, and then the matter is reloaded for it.
        _model.CodeSections.SelectMainSections(new[] { newSelection });
        _model.TriggerMatterLoadCommand.TryExecute();
    }
    
    private void zenrenexTabsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender != zenrenexTabsListBox) return;
        if (_model is null) return;
        
        var index = zenrenexTabsListBox.SelectedIndex;
        // Same mapping for the secondary tabs, indices 0 to 4.
        var newSelection = index switch
        {
            0 => _model.CodeSections.Secondary_Podm,
            1 => _model.CodeSections.Secondary_Kus,
            2 => _model.CodeSections.Secondary_Prepr,
            3 => _model.CodeSections.Secondary_Cist,
            4 => _model.CodeSections.Secondary_ZvlUstan,
            _ => null
        };
        if (newSelection is null) return;

        _model.CodeSections.SelectSecondarySections(new[] { newSelection });
        _model.TriggerMatterLoadCommand.TryExecute();
    }

    private void ThisZenrenexWindow_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        var scale = GetUiScaleByWindowHeight(ActualHeight);
        
        SetUiScale(scale);
    }

    private double GetUiScaleByWindowHeight(double windowHeight)
    {
        var maxScale = 1d;
        var minScale = 0.75d;

        // Scale is height / 1000, clamped to 0.75..1: 850 px gives 0.85, 600 px gives 0.75 and
        // 1200 px gives 1.0.
        var scale = windowHeight / 1000;
        scale = Math.Clamp(scale, minScale, maxScale);
        
        return scale;
    }

    private void SetUiScale(double scale)
    {
        // The transform scales the WPF content, and the HTML displays are zoomed separately by the
        // same factor.
        contentScaleTransform.ScaleX = scale;
        contentScaleTransform.ScaleY = scale;

        HtmlDisplayChem.Zoom(scale);
        HtmlDisplayImdg.Zoom(scale);
        HtmlDisplayLeak.Zoom(scale);
    }
}
