/*
 * Declares the bindable state of a button that pairs a title with an image icon: an ImageSource, a
 * click command with its parameter, and a border brush. It has no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

/// <summary>
/// Interaction logic for ImageIconButton.xaml
/// </summary>
public partial class ImageIconButton : UserControl
{
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    /// <summary>
    /// ImageIconSource defaults to null, so no image is set until a source is bound or assigned.
    /// </summary>
    public ImageSource ImageIconSource { get => (ImageSource)GetValue(ImageIconSourceProperty); set => SetValue(ImageIconSourceProperty, value); }
    public ICommand ClickCommand { get => (ICommand)GetValue(ClickCommandProperty); set => SetValue(ClickCommandProperty, value); }
    /// <summary>
    /// Typed as object, so any value, bound or literal, can be passed along with ClickCommand.
    /// </summary>
    public object ClickCommandParameter { get => GetValue(ClickCommandParameterProperty); set => SetValue(ClickCommandParameterProperty, value); }
    public Brush BorderBackground { get => (Brush)GetValue(BorderBackgroundProperty); set => SetValue(BorderBackgroundProperty, value); }

    /// <summary>
    /// Title defaults to an empty string rather than null, so string consumers get a usable value
    /// before assignment.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(ImageIconButton), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty ImageIconSourceProperty = DependencyProperty.Register(nameof(ImageIconSource), typeof(ImageSource), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));
    /// <summary>
    /// None of these registrations carries a change callback, so the class never reacts to these
    /// values itself.
    /// </summary>
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(nameof(ClickCommandParameter), typeof(object), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(nameof(BorderBackground), typeof(Brush), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));

    public ImageIconButton()
    {
        InitializeComponent();
    }
}
