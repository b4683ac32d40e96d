/*
 * Hosts a titled check box control whose markup binds to three dependency properties: Title
 * (default empty string), Checked (default false) and IsEditable (default true), each read and
 * written through a plain CLR wrapper.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pellato.Wpf.Controls;

public partial class CheckValueBox : UserControl
{
    #region Dependency properties
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register("Title", typeof(string), typeof(CheckValueBox), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Registered without BindsTwoWayByDefault, so a XAML binding to Checked flows only from source
    /// to control unless the binding sets Mode=TwoWay.
    /// </summary>
    public static readonly DependencyProperty CheckedProperty =
        DependencyProperty.Register("Checked", typeof(bool), typeof(CheckValueBox), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty IsEditableProperty =
        DependencyProperty.Register("IsEditable", typeof(bool), typeof(CheckValueBox), new FrameworkPropertyMetadata(true));
    #endregion Dependency properties
    #region Normal properties
    public string Title
    {
        get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value);
    }

    public bool Checked
    {
        get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value);
    }

    public bool IsEditable
    {
        get => (bool)GetValue(IsEditableProperty); set => SetValue(IsEditableProperty, value);
    }
    #endregion Normal properties

    public CheckValueBox()
    {
        InitializeComponent();
    }
}
