// Stand-in for MaterialDesignExtensions.Controls.Autocomplete: a text box that asks its AutocompleteSource
// for matches as the user types, lists them in a popup and reports the chosen one through SelectedItemChanged.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using MaterialDesignExtensions.Model;

namespace MaterialDesignExtensions.Controls;

public class Autocomplete : UserControl
{
    public static readonly DependencyProperty AutocompleteSourceProperty = DependencyProperty.Register(
        nameof(AutocompleteSource), typeof(IAutocompleteSource), typeof(Autocomplete), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty SearchTermProperty = DependencyProperty.Register(
        nameof(SearchTerm), typeof(string), typeof(Autocomplete),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSearchTermChanged));

    public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
        nameof(SelectedItem), typeof(object), typeof(Autocomplete),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

    public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
        nameof(ItemTemplate), typeof(DataTemplate), typeof(Autocomplete), new FrameworkPropertyMetadata(null, OnItemTemplateChanged));

    public static readonly DependencyProperty HintProperty = DependencyProperty.Register(
        nameof(Hint), typeof(object), typeof(Autocomplete), new FrameworkPropertyMetadata(null));

    public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent(
        nameof(SelectedItemChanged), RoutingStrategy.Bubble, typeof(SelectedItemChangedEventHandler), typeof(Autocomplete));

    private readonly TextBox _textBox;
    private readonly ListBox _list;
    private readonly Popup _popup;

    public Autocomplete()
    {
        _textBox = new TextBox();
        _textBox.SetBinding(TextBox.TextProperty, new Binding(nameof(SearchTerm))
        {
            Source = this,
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
        });
        _textBox.PreviewKeyDown += TextBox_PreviewKeyDown;

        _list = new ListBox { MaxHeight = 300 };
        _list.PreviewMouseLeftButtonUp += List_PreviewMouseLeftButtonUp;
        _list.KeyDown += List_KeyDown;

        _popup = new Popup
        {
            Child = _list,
            PlacementTarget = _textBox,
            Placement = PlacementMode.Bottom,
            StaysOpen = false,
        };
        _list.SetBinding(MinWidthProperty, new Binding(nameof(ActualWidth)) { Source = _textBox });

        var root = new Grid();
        root.Children.Add(_textBox);
        root.Children.Add(_popup);
        Content = root;
    }

    public IAutocompleteSource? AutocompleteSource
    {
        get => (IAutocompleteSource?)GetValue(AutocompleteSourceProperty);
        set => SetValue(AutocompleteSourceProperty, value);
    }

    public string? SearchTerm
    {
        get => (string?)GetValue(SearchTermProperty);
        set => SetValue(SearchTermProperty, value);
    }

    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public DataTemplate? ItemTemplate
    {
        get => (DataTemplate?)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public object? Hint
    {
        get => GetValue(HintProperty);
        set => SetValue(HintProperty, value);
    }

    public event SelectedItemChangedEventHandler SelectedItemChanged
    {
        add => AddHandler(SelectedItemChangedEvent, value);
        remove => RemoveHandler(SelectedItemChangedEvent, value);
    }

    private static void OnSearchTermChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((Autocomplete)d).Search((string?)e.NewValue);

    private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (Autocomplete)d;
        control.RaiseEvent(new SelectedItemChangedEventArgs(SelectedItemChangedEvent, control, e.NewValue));
    }

    private static void OnItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((Autocomplete)d)._list.ItemTemplate = (DataTemplate?)e.NewValue;

    private void Search(string? term)
    {
        if (string.IsNullOrEmpty(term) || AutocompleteSource is null)
        {
            _list.ItemsSource = null;
            _popup.IsOpen = false;
            return;
        }

        List<object> results = AutocompleteSource.Search(term)?.Cast<object>().ToList() ?? new List<object>();
        _list.ItemsSource = results;
        // Only typing opens the list; terms set from code (e.g. a reset) do not.
        _popup.IsOpen = results.Count > 0 && _textBox.IsKeyboardFocusWithin;
    }

    private void Choose(object? item)
    {
        if (item is null)
            return;
        _popup.IsOpen = false;
        SelectedItem = item;
    }

    private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (!_popup.IsOpen)
            return;

        switch (e.Key)
        {
            case Key.Down:
                _list.SelectedIndex = System.Math.Min(_list.SelectedIndex + 1, _list.Items.Count - 1);
                _list.ScrollIntoView(_list.SelectedItem);
                e.Handled = true;
                break;
            case Key.Up:
                _list.SelectedIndex = System.Math.Max(_list.SelectedIndex - 1, 0);
                _list.ScrollIntoView(_list.SelectedItem);
                e.Handled = true;
                break;
            case Key.Enter when _list.SelectedItem is not null:
                Choose(_list.SelectedItem);
                e.Handled = true;
                break;
            case Key.Escape:
                _popup.IsOpen = false;
                e.Handled = true;
                break;
        }
    }

    private void List_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (ItemsControl.ContainerFromElement(_list, e.OriginalSource as DependencyObject) is ListBoxItem container)
            Choose(_list.ItemContainerGenerator.ItemFromContainer(container));
    }

    private void List_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter && _list.SelectedItem is not null)
        {
            Choose(_list.SelectedItem);
            e.Handled = true;
        }
    }
}
