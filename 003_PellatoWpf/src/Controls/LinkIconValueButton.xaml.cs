/*
 * Declares the bindable state of a link-style button that carries an icon, a title and a value
 * text, plus a click command with its parameter and a border brush. The class adds no behavior
 * beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

/// <summary>
/// Interaction logic for LinkIconValueButton.xaml
/// </summary>
public partial class LinkIconValueButton : UserControl
{
    /// <summary>
    /// Typed as object, so any content, not only an image or an icon kind, can be supplied.
    /// </summary>
    public object IconContent { get => GetValue(IconContentProperty); set => SetValue(IconContentProperty, value); }
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    /// <summary>
    /// Value is a second string beside Title; both default to an empty string rather than null.
    /// </summary>
    public string Value { get => (string)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    public ICommand ClickCommand { get => (ICommand)GetValue(ClickCommandProperty); set => SetValue(ClickCommandProperty, value); }
    public object ClickCommandParameter { get => GetValue(ClickCommandParameterProperty); set => SetValue(ClickCommandParameterProperty, value); }
    public Brush BorderBackground { get => (Brush)GetValue(BorderBackgroundProperty); set => SetValue(BorderBackgroundProperty, value); }

    /// <summary>
    /// All six registrations use metadata without change callbacks, so setting a value triggers no
    /// code in this class.
    /// </summary>
    public static readonly DependencyProperty IconContentProperty = DependencyProperty.Register(nameof(IconContent), typeof(object), typeof(LinkIconValueButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(LinkIconValueButton), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(string), typeof(LinkIconValueButton), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(LinkIconValueButton), new FrameworkPropertyMetadata(null));
    /// <summary>
    /// ClickCommandParameter, ClickCommand and BorderBackground all start as null until they are
    /// bound or assigned.
    /// </summary>
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(nameof(ClickCommandParameter), typeof(object), typeof(LinkIconValueButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(nameof(BorderBackground), typeof(Brush), typeof(LinkIconValueButton), new FrameworkPropertyMetadata(null));

    public LinkIconValueButton()
    {
        InitializeComponent();
    }
}
