/*
 * Renders an HTML fragment as WPF inline text. Each change of HtmlText clears the inner text
 * block, parses the markup with HtmlAgilityPack and walks the nodes depth-first, appending each
 * non-blank text node in document order. Text directly inside an a element becomes a Hyperlink
 * bound to LinkClickedCommand, with the href as its parameter.
 */
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pellato.Wpf.Controls;
/// <summary>
/// Interaction logic for HtmlTextBlock.xaml
/// </summary>
public partial class HtmlTextBlock : UserControl
{
    public ICommand LinkClickedCommand
    {
        get { return (ICommand)GetValue(LinkClickedCommandProperty); }
        set { SetValue(LinkClickedCommandProperty, value); }
    }


    public string HtmlText
    {
        get { return (string)GetValue(HtmlTextProperty); }
        set { SetValue(HtmlTextProperty, value); }
    }

    /// <summary>
    /// Folds any run of whitespace, including line breaks, into one space, so "a\n   b" becomes "a
    /// b".
    /// </summary>
    private static readonly Regex HtmlWhitespaceCleaningRegex = new Regex(@"\s+", RegexOptions.Compiled);

    public static readonly DependencyProperty LinkClickedCommandProperty = DependencyProperty.Register(nameof(LinkClickedCommand), typeof(ICommand), typeof(HtmlTextBlock), typeMetadata: new PropertyMetadata(null));
    public static readonly DependencyProperty HtmlTextProperty = DependencyProperty.Register(nameof(HtmlText), typeof(string), typeof(HtmlTextBlock), typeMetadata: new PropertyMetadata(null, OnHtmlTextChanged));

    public HtmlTextBlock()
    {
        InitializeComponent();
    }

    private static void OnHtmlTextChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
        if (sender is HtmlTextBlock textBlock)
        {
            string? html = e.NewValue?.ToString();
            textBlock.LoadHtmlText(html);
        }
    }

    private void LoadHtmlText(string? html)
    {
        // Cleared before the empty check, so null or empty HTML leaves the block blank.
        tbText.Inlines.Clear();

        if (string.IsNullOrEmpty(html))
        {
            return;
        }

        HtmlDocument doc = new HtmlDocument();
        doc.LoadHtml(html);
        ProcessNode(doc.DocumentNode, tbText);
    }

    private void ProcessNode(HtmlNode node, TextBlock textBlock)
    {
        if (node.Name == "#text")
        {
            // Whitespace-only text nodes are dropped entirely, not reduced to a single space.
            if (string.IsNullOrWhiteSpace(node.InnerHtml))
            {
                return;
            }

            // Collapsing before decoding keeps an encoded &nbsp; as a non-breaking space instead
            // of folding it into a plain one.
            string text = HtmlEntity.DeEntitize(HtmlWhitespaceCleaningRegex.Replace(node.InnerHtml, " "));

            // Only the direct parent counts, so the text in <a><b>x</b></a> is added as plain
            // text. Other tags add no styling, only their text.
            if (node.ParentNode.Name == "a")
            {
                string? hrefValue = node.ParentNode.Attributes["href"]?.Value;

                System.Windows.Documents.Hyperlink hyperlink = new System.Windows.Documents.Hyperlink();
                // With DataContext set to this control, the path binding finds LinkClickedCommand
                // here. A missing href gives a null parameter.
                hyperlink.DataContext = this;
                hyperlink.SetBinding(System.Windows.Documents.Hyperlink.CommandProperty, nameof(LinkClickedCommand));
                hyperlink.CommandParameter = hrefValue;
                hyperlink.Inlines.Add(text);
                textBlock.Inlines.Add(hyperlink);
            }
            else
            {
                textBlock.Inlines.Add(text);
            }
        }

        if (node.HasChildNodes)
        {
            foreach (var childNode in node.ChildNodes)
            {
                ProcessNode(childNode, textBlock);
            }
        }
    }
}
