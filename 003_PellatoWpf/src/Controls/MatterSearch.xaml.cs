/*
 * Search user control that takes an IMatterSearcher through a bindable property and reports a
 * chosen DecryptableZenrenex result. Double-clicking a result row sends the grid's selected item
 * to MatterSelectedCommand, while GetSelectedMatter lets a host read the same selection directly.
 * A checkbox swaps the basic and advanced search panels. FocusOnBasicSearchTextField, together
 * with select-all-on-focus, lets a host place the cursor in the filter with its old text ready to
 * be overwritten.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Logic.Helpers;
using Logic.Helpers.Search;

namespace Pellato.Wpf.Controls;

public partial class MatterSearch : UserControl
{
    public MatterSearch()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty SearcherProperty = DependencyProperty.Register(nameof(Searcher),
        typeof(IMatterSearcher),
        typeof(MatterSearch),
        new FrameworkPropertyMetadata(null));

    public IMatterSearcher Searcher
    {
        get => (IMatterSearcher)GetValue(SearcherProperty);
        set => SetValue(SearcherProperty, value);
    }

    public static readonly DependencyProperty MatterSelectedCommandProperty = DependencyProperty.Register(
        nameof(MatterSelectedCommand),
        typeof(ICommand),
        typeof(MatterSearch),
        new FrameworkPropertyMetadata(null));

    public ICommand MatterSelectedCommand
    {
        get => (ICommand)GetValue(MatterSelectedCommandProperty);
        set => SetValue(MatterSelectedCommandProperty, value);
    }

    /// <summary>
    /// DeniedTitle, NoTitle and FishTitle are strings defaulting to empty; this code-behind only
    /// stores them for binding.
    /// </summary>
    public static readonly DependencyProperty DeniedTitleProperty = DependencyProperty.Register(nameof(DeniedTitle),
        typeof(string),
        typeof(MatterSearch),
        new PropertyMetadata(string.Empty));

    public string DeniedTitle
    {
        get => (string)GetValue(DeniedTitleProperty);
        set => SetValue(DeniedTitleProperty, value);
    }

    public static readonly DependencyProperty NoTitleProperty = DependencyProperty.Register(nameof(NoTitle),
        typeof(string),
        typeof(MatterSearch),
        new PropertyMetadata(string.Empty));

    public string NoTitle
    {
        get => (string)GetValue(NoTitleProperty);
        set => SetValue(NoTitleProperty, value);
    }

    public static readonly DependencyProperty FishTitleProperty = DependencyProperty.Register(nameof(FishTitle),
        typeof(string),
        typeof(MatterSearch),
        new PropertyMetadata(string.Empty));

    public string FishTitle
    {
        get => (string)GetValue(FishTitleProperty);
        set => SetValue(FishTitleProperty, value);
    }

    /// <summary>
    /// Reads the grid's SelectedItem rather than the clicked row. The command runs only when an
    /// item of the expected type is selected, a command is bound, and CanExecute accepts that item.
    /// </summary>
    private void ResultsDataGrid_Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (ResultsDataGrid.SelectedItem is DecryptableZenrenex selectedMatter && MatterSelectedCommand is not null &&
            MatterSelectedCommand.CanExecute(selectedMatter))
        {
            MatterSelectedCommand.Execute(selectedMatter);
        }
    }

    public void FocusOnBasicSearchTextField()
    {
        txtFilter.Focus();
    }

    /// <summary>
    /// Returns null when nothing is selected or the selected item is not a DecryptableZenrenex.
    /// </summary>
    public DecryptableZenrenex? GetSelectedMatter()
    {
        if (ResultsDataGrid.SelectedItem is DecryptableZenrenex selectedMatter)
        {
            return selectedMatter;
        }

        return null;
    }

    /// <summary>
    /// The checked and unchecked handlers keep exactly one panel visible; Collapsed also frees the
    /// hidden panel's layout space.
    /// </summary>
    private void cbEnableAdvancedSearch_Checked(object sender, RoutedEventArgs e)
    {
        basicSearchControls.Visibility = Visibility.Collapsed;
        advancedSearchControls.Visibility = Visibility.Visible;
    }

    private void cbEnableAdvancedSearch_Unchecked(object sender, RoutedEventArgs e)
    {
        basicSearchControls.Visibility = Visibility.Visible;
        advancedSearchControls.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// SelectAll is deferred with BeginInvoke so it runs after the focus change and any mouse click
    /// that caused it; otherwise that click could reset the selection.
    /// </summary>
    private void txtFilter_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        if (sender is not TextBox textBox) return;
        textBox.Dispatcher.BeginInvoke(() => { textBox.SelectAll(); });
    }
}
