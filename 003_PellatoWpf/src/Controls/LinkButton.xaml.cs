/*
 * Declares the bindable state of a text-only link button: a title, a click command with its
 * parameter, and a border brush. It has no behavior beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

/// <summary>
/// Interaction logic for LinkButton.xaml
/// </summary>
public partial class LinkButton : UserControl
{
    /// <summary>
    /// The wrappers just forward to GetValue and SetValue. Bindings and XAML write through the
    /// registered property and skip these setters, so logic placed here would not run.
    /// </summary>
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public ICommand ClickCommand { get => (ICommand)GetValue(ClickCommandProperty); set => SetValue(ClickCommandProperty, value); }
    public object ClickCommandParameter { get => GetValue(ClickCommandParameterProperty); set => SetValue(ClickCommandParameterProperty, value); }
    public Brush BorderBackground { get => (Brush)GetValue(BorderBackgroundProperty); set => SetValue(BorderBackgroundProperty, value); }

    /// <summary>
    /// Title starts as an empty string, while the command, parameter and brush start as null. No
    /// metadata here has a change callback.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(LinkButton), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(LinkButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(nameof(ClickCommandParameter), typeof(object), typeof(LinkButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(nameof(BorderBackground), typeof(Brush), typeof(LinkButton), new FrameworkPropertyMetadata(null));

    public LinkButton()
    {
        InitializeComponent();
    }
}
