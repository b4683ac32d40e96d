/*
 * Code-behind for a modal message dialog with an OK button and an optional cancel button. Long
 * messages are cut for display, but the full text is kept so that a button can copy it to the
 * clipboard. OK and cancel set DialogResult, which closes the window and makes ShowDialog return
 * true or false.
 */
using System.Windows;

namespace Pellato.Wpf.Dialogs;

/// <summary>
/// Interaction logic for SimpleDialogWindow.xaml
/// </summary>
public partial class SimpleDialogWindow
{
    private readonly string _text;

    public string DialogTitle { get; set; }
    public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(nameof(DialogTitle), typeof(string), typeof(SimpleDialogWindow), new FrameworkPropertyMetadata(string.Empty));


    public SimpleDialogWindow(string title, string text, string ok) : this(title, text, ok, null)
    {
    }

    public SimpleDialogWindow(string title, string text, string ok, string? cancel)
    {
        InitializeComponent();

        _text = text;

        this.TextBlockTitle.Text = title;
        this.ButtonOk.Content = ok;

        // The cancel button is made visible only when a non-empty caption is given.
        if (!string.IsNullOrEmpty(cancel))
        {
            this.ButtonCancel.Content = cancel;
            this.ButtonCancel.Visibility = Visibility.Visible;
        }

        // Example: a 1500-character message shows its first 1000 characters and reveals the
        // full-message button; a null text skips this branch.
        if (text?.Length > 1000)
        {
            this.TextBlockText.Text = text.Substring(0, 1000);
            this.ButtonShowFullMessage.Visibility = Visibility.Visible;
        }
        else
        {
            this.TextBlockText.Text = text;
        }
    }


    private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;
    }

    private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
    {
        this.DialogResult = false;
    }

    private void ButtonShowFullMessage_OnClick(object sender, RoutedEventArgs e)
    {
        Clipboard.SetText(_text);
    }
}
