/*
 * Declares the bindable state of an icon button: title text, a Material Design pack icon kind, a
 * click command with its parameter, and a border brush. The class holds only this state and has no
 * behavior beyond loading its markup.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

/// <summary>
/// Interaction logic for IconButton.xaml
/// </summary>
public partial class IconButton : UserControl
{
    /// <summary>
    /// As with any dependency property, these wrappers only forward to GetValue and SetValue.
    /// Bindings and XAML set values through the registered property without calling these setters,
    /// so logic added here would not run.
    /// </summary>
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public PackIconKind IconKind { get => (PackIconKind)GetValue(IconKindProperty); set => SetValue(IconKindProperty, value); }
    public ICommand ClickCommand { get => (ICommand)GetValue(ClickCommandProperty); set => SetValue(ClickCommandProperty, value); }
    public object ClickCommandParameter { get => GetValue(ClickCommandParameterProperty); set => SetValue(ClickCommandParameterProperty, value); }
    public Brush BorderBackground { get => (Brush)GetValue(BorderBackgroundProperty); set => SetValue(BorderBackgroundProperty, value); }

    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(IconButton), new FrameworkPropertyMetadata(string.Empty));
    /// <summary>
    /// IconKind reads as LinkOff until it is assigned.
    /// </summary>
    public static readonly DependencyProperty IconKindProperty = DependencyProperty.Register(nameof(IconKind), typeof(PackIconKind), typeof(IconButton), new FrameworkPropertyMetadata(PackIconKind.LinkOff));
    /// <summary>
    /// This metadata has no callbacks or flags, so nothing in this class reacts when these values
    /// change.
    /// </summary>
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(IconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(nameof(ClickCommandParameter), typeof(object), typeof(IconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(nameof(BorderBackground), typeof(Brush), typeof(IconButton), new FrameworkPropertyMetadata(null));

    public IconButton()
    {
        InitializeComponent();
    }
}
