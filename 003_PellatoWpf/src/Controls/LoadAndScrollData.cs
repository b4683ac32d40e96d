/*
 * Holder pairing an HTML content string with a link string.
 */
namespace Pellato.Wpf.Controls;

internal class LoadAndScrollData
{
    public string HtmlContent { get; set; }

    public string Link { get; set; }
}
