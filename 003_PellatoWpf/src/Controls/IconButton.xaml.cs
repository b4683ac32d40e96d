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
    public string Title { get; set; }
    public string IconKind { get; set; }
    public ICommand ClickCommand { get; set; }
    public object ClickCommandParameter { get; set; }
    public Brush BorderBackground { get; set; }

    /// <summary>
    /// Title defaults to an empty string. Command, command parameter and background default to
    /// null.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(IconButton), new FrameworkPropertyMetadata(string.Empty));
    /// <summary>
    /// When IconKind is never set, the icon kind falls back to PackIconKind.LinkOff.
    /// </summary>
    public static readonly DependencyProperty IconKindProperty = DependencyProperty.Register(nameof(IconKind), typeof(PackIconKind), typeof(IconButton), new FrameworkPropertyMetadata(PackIconKind.LinkOff));
    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(IconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(nameof(ClickCommandParameter), typeof(object), typeof(IconButton), new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(nameof(BorderBackground), typeof(Brush), typeof(IconButton), new FrameworkPropertyMetadata(null));

    public IconButton()
    {
        InitializeComponent();
    }
}
