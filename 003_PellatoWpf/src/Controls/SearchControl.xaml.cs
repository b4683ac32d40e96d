/*
 * Search box user control that forwards the typed text to bindable commands and exposes search
 * state. Filter binds two-way and pushes every keystroke to its source, and pressing Enter runs
 * SearchCommand with the current text when the command allows it. Each text change recomputes
 * CanSearch, which is a plain property raised through INotifyPropertyChanged rather than a
 * dependency property. IsSearching, Hint and the cancel and clear commands are only stored here
 * for binding.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Pellato.Wpf.Controls;

public partial class SearchControl : UserControl, INotifyPropertyChanged
{
    public SearchControl()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty IsSearchingProperty =
        DependencyProperty.Register(nameof(IsSearching), typeof(bool), typeof(SearchControl));

    public bool IsSearching
    {
        get => (bool)GetValue(IsSearchingProperty);
        set => SetValue(IsSearchingProperty, value);
    }

    /// <summary>
    /// BindsTwoWayByDefault together with the PropertyChanged trigger means a binding that omits
    /// Mode and UpdateSourceTrigger updates its source on each keystroke rather than on focus loss.
    /// </summary>
    public static readonly DependencyProperty FilterProperty = DependencyProperty.Register(nameof(Filter),
        typeof(string),
        typeof(SearchControl),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        {
            DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        });

    public string Filter
    {
        get => (string)GetValue(FilterProperty);
        set => SetValue(FilterProperty, value);
    }

    public static readonly DependencyProperty HintProperty =
        DependencyProperty.Register(nameof(Hint), typeof(string), typeof(SearchControl));

    public string Hint
    {
        get => (string)GetValue(HintProperty);
        set => SetValue(HintProperty, value);
    }

    public static readonly DependencyProperty CancelSearchCommandProperty =
        DependencyProperty.Register(nameof(CancelSearchCommand), typeof(ICommand), typeof(SearchControl));

    public ICommand CancelSearchCommand
    {
        get => (ICommand)GetValue(CancelSearchCommandProperty);
        set => SetValue(CancelSearchCommandProperty, value);
    }

    public static readonly DependencyProperty ClearSearchCommandProperty =
        DependencyProperty.Register(nameof(ClearSearchCommand), typeof(ICommand), typeof(SearchControl));

    public ICommand ClearSearchCommand
    {
        get => (ICommand)GetValue(ClearSearchCommandProperty);
        set => SetValue(ClearSearchCommandProperty, value);
    }

    public static readonly DependencyProperty SearchCommandProperty =
        DependencyProperty.Register(nameof(SearchCommand), typeof(ICommand), typeof(SearchControl));

    public ICommand SearchCommand
    {
        get => (ICommand)GetValue(SearchCommandProperty);
        set => SetValue(SearchCommandProperty, value);
    }

    /// <summary>
    /// CanSearch has a private setter; it changes only from txtFilter_TextChanged and raises
    /// PropertyChanged only when the value actually flips.
    /// </summary>
    private bool _canSearch;

    public bool CanSearch
    {
        get => _canSearch;
        private set
        {
            if (_canSearch != value)
            {
                _canSearch = value;
                OnPropertyChanged(nameof(CanSearch));
            }
        }
    }

    /// <summary>
    /// Keys other than Enter are ignored, and a null SearchCommand counts as unable to execute
    /// because of the ?? false.
    /// </summary>
    private void txtFilter_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            if (SearchCommand?.CanExecute(txtFilter.Text) ?? false)
            {
                SearchCommand?.Execute(txtFilter.Text);
            }
        }
    }

    /// <summary>
    /// Empty text gives false: typing 'a' sets CanSearch to true, and deleting it sets it back to
    /// false. Text made only of spaces still counts as searchable.
    /// </summary>
    private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
    {
        CanSearch = !string.IsNullOrEmpty(txtFilter.Text);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
