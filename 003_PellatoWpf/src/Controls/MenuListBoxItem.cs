/*
 * ListBoxItem that takes its Background and Foreground from four brush properties according to its
 * selection state. Selection changes arrive through the OnSelected and OnUnselected overrides, and
 * a change to any of the four brushes reruns the same choice through the shared change callback.
 * As a result, the visible colours follow both the selection state and the latest brushes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

public class MenuListBoxItem : ListBoxItem
{
    /// <summary>
    /// All four brush properties share OnCustomColorChanged and have no default value, so they read
    /// null until set.
    /// </summary>
    public static readonly DependencyProperty SelectedBackgroundProperty =
        DependencyProperty.Register(nameof(SelectedBackground), typeof(Brush), typeof(MenuListBoxItem),
            new PropertyMetadata(OnCustomColorChanged));

    public Brush SelectedBackground
    {
        get => (Brush)GetValue(SelectedBackgroundProperty);
        set => SetValue(SelectedBackgroundProperty, value);
    }

    public static readonly DependencyProperty UnselectedBackgroundProperty =
        DependencyProperty.Register(nameof(UnselectedBackground), typeof(Brush), typeof(MenuListBoxItem),
            new PropertyMetadata(OnCustomColorChanged));

    public Brush UnselectedBackground
    {
        get => (Brush)GetValue(UnselectedBackgroundProperty);
        set => SetValue(UnselectedBackgroundProperty, value);
    }

    public static readonly DependencyProperty SelectedForegroundProperty =
        DependencyProperty.Register(nameof(SelectedForeground), typeof(Brush), typeof(MenuListBoxItem),
            new PropertyMetadata(OnCustomColorChanged));

    public Brush SelectedForeground
    {
        get => (Brush)GetValue(SelectedForegroundProperty);
        set => SetValue(SelectedForegroundProperty, value);
    }

    public static readonly DependencyProperty UnselectedForegroundProperty =
        DependencyProperty.Register(nameof(UnselectedForeground), typeof(Brush), typeof(MenuListBoxItem),
            new PropertyMetadata(OnCustomColorChanged));

    public Brush UnselectedForeground
    {
        get => (Brush)GetValue(UnselectedForegroundProperty);
        set => SetValue(UnselectedForegroundProperty, value);
    }

    /// <summary>
    /// IsAllowed defaults to false, has no change callback, and does not affect the colours.
    /// </summary>
    public static readonly DependencyProperty IsAllowedProperty =
        DependencyProperty.Register(nameof(IsAllowed), typeof(bool), typeof(MenuListBoxItem));

    public bool IsAllowed
    {
        get => (bool)GetValue(IsAllowedProperty);
        set => SetValue(IsAllowedProperty, value);
    }

    /// <summary>
    /// At this point every brush is still null, so Background and Foreground start out null; the
    /// change callback applies real brushes once they are assigned.
    /// </summary>
    public MenuListBoxItem()
    {
        UpdateColors(IsSelected);
    }

    protected override void OnSelected(RoutedEventArgs e)
    {
        base.OnSelected(e);
        UpdateColors(true);
    }

    protected override void OnUnselected(RoutedEventArgs e)
    {
        base.OnUnselected(e);
        UpdateColors(false);
    }

    /// <summary>
    /// The callback is static, as dependency property callbacks are, and passes the item's current
    /// IsSelected. For example, changing SelectedBackground on an unselected item leaves its
    /// Background untouched.
    /// </summary>
    private static void OnCustomColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is MenuListBoxItem item)
        {
            item.UpdateColors(item.IsSelected);
        }
    }

    /// <summary>
    /// Background and Foreground are set as local values, which take precedence over style setters
    /// for those two properties.
    /// </summary>
    private void UpdateColors(bool isSelected)
    {
        if (isSelected)
            ApplySelectedStyle();
        else
            ApplyUnselectedStyle();
    }

    private void ApplySelectedStyle()
    {
        Background = SelectedBackground;
        Foreground = SelectedForeground;
    }

    private void ApplyUnselectedStyle()
    {
        Background = UnselectedBackground;
        Foreground = UnselectedForeground;
    }
}
