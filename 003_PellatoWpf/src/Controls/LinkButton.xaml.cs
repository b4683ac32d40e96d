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
    public string Title { get; set; }
    public ICommand ClickCommand { get; set; }
    public object ClickCommandParameter { get; set; }
    public Brush BorderBackground { get; set; }

    /// <summary>
    /// Title defaults to an empty string. Command, command parameter and background default to
    /// null.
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
