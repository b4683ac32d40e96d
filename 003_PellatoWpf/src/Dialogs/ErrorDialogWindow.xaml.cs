/*
 * Code-behind for a modal error dialog: the constructor fills the title, message and button
 * caption, and the OK handler sets DialogResult to true, which closes the window and makes
 * ShowDialog return true.
 */
using System.Windows;

namespace Pellato.Wpf.Dialogs;

/// <summary>
/// Interaction logic for ErrorDialogWindow.xaml
/// </summary>
public partial class ErrorDialogWindow
{
    public ErrorDialogWindow(string title, string text, string ok)
    {
        InitializeComponent();

        this.TextBlockTitle.Text = title;
        this.TextBlockText.Text = text;
        this.ButtonOk.Content = ok;
    }

    public string DialogTitle { get; set; }
    public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(nameof(DialogTitle), typeof(string), typeof(ErrorDialogWindow), new FrameworkPropertyMetadata(string.Empty));


    private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;
    }
}
