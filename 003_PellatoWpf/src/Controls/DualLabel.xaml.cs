/*
 * Shows a title and value pair in a bordered area. Title and Value are strings defaulting to
 * empty, and BorderBackground is a brush defaulting to null; each is exposed through a CLR wrapper
 * for bindings and code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;

public partial class DualLabel : UserControl
{
    #region Dependency properties
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register("Title", typeof(string), typeof(DualLabel), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Like Title, Value binds one-way by default, because no BindsTwoWayByDefault flag is set.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(string), typeof(DualLabel), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// With the null default, the property carries no brush until a value is assigned or bound.
    /// </summary>
    public static readonly DependencyProperty BorderBackgroundProperty =
        DependencyProperty.Register("BorderBackground", typeof(Brush), typeof(DualLabel), new FrameworkPropertyMetadata(null));
    #endregion Dependency properties
    #region Normal properties
    public string Title
    {
        get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value);
    }
    public string Value
    {
        get => (string)GetValue(ValueProperty); set => SetValue(ValueProperty, value);
    }

    public Brush BorderBackground
    {
        get => (Brush)GetValue(BorderBackgroundProperty); set => SetValue(BorderBackgroundProperty, value);
    }
    #endregion Normal properties

    public DualLabel()
    {
        InitializeComponent();
    }
}
