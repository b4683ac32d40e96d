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
    public string Title { get; set; }
    public ImageSource ImageIconSource { get; set; }
    public ICommand ClickCommand { get; set; }
    public object ClickCommandParameter { get; set; }
    public Brush BorderBackground { get; set; }

    /// <summary>
    /// Title defaults to an empty string. Image source, command, command parameter and background
    /// default to null, so the image has to be supplied by the user of the control.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(ImageIconButton), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty ImageIconSourceProperty = DependencyProperty.Register(nameof(ImageIconSource), typeof(ImageSource), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(nameof(ClickCommandParameter), typeof(object), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(nameof(BorderBackground), typeof(Brush), typeof(ImageIconButton), new FrameworkPropertyMetadata(null));

    public ImageIconButton()
    {
        InitializeComponent();
    }
}
