/*
 * User control whose code-behind only registers a title, a value text, a click command with its
 * parameter, and a border brush as dependency properties, so markup can bind each of them. Apart
 * from loading its markup through InitializeComponent, it has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

public partial class LinkValueButton : UserControl
{
    public LinkValueButton()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Title and Value both default to an empty string rather than null, so bound text shows
    /// nothing when unset.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title),
        typeof(string),
        typeof(LinkValueButton),
        new FrameworkPropertyMetadata(string.Empty));

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value),
        typeof(string),
        typeof(LinkValueButton),
        new FrameworkPropertyMetadata(string.Empty));

    public string Value
    {
        get => (string)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <summary>
    /// There is no default command; when nothing is bound, ClickCommand reads null.
    /// </summary>
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand),
        typeof(ICommand),
        typeof(LinkValueButton),
        new FrameworkPropertyMetadata(null));

    public ICommand ClickCommand
    {
        get => (ICommand)GetValue(ClickCommandProperty);
        set => SetValue(ClickCommandProperty, value);
    }

    /// <summary>
    /// The parameter is typed as object so any value can travel with ClickCommand.
    /// </summary>
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(
        nameof(ClickCommandParameter),
        typeof(object),
        typeof(LinkValueButton),
        new FrameworkPropertyMetadata(null));

    public object ClickCommandParameter
    {
        get => GetValue(ClickCommandParameterProperty);
        set => SetValue(ClickCommandParameterProperty, value);
    }

    /// <summary>
    /// The brush defaults to null until a caller sets or binds it.
    /// </summary>
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(
        nameof(BorderBackground),
        typeof(Brush),
        typeof(LinkValueButton),
        new FrameworkPropertyMetadata(null));

    public Brush BorderBackground
    {
        get => (Brush)GetValue(BorderBackgroundProperty);
        set => SetValue(BorderBackgroundProperty, value);
    }
}
