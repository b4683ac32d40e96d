using System.Text;
using System.Text.RegularExpressions;

namespace Logic.Helpers;

/// <summary>
/// Turns references in the text of an HTML page into the program's links, in the form that
/// Common.GetBrowserLinkType reads back: a chapter becomes &lt;a href="1.1.3.6"&gt;1.1.3.6&lt;/a&gt;
/// (Kapitola) and the number after "UN" becomes &lt;a href="1203"&gt;1203&lt;/a&gt; (Latka). Only text
/// between tags is changed; tags, existing links, scripts and styles stay as they are.
/// </summary>
public static class LinkCreator
{
    private static readonly Regex Tag = new(@"<!--.*?-->|<[^>]*>", RegexOptions.Singleline | RegexOptions.Compiled);

    private static readonly Regex SkippedElementStart = new(@"^<(a|script|style|head|title|textarea)\b[^>]*?(?<!/)>$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex SkippedElementEnd = new(@"^</(a|script|style|head|title|textarea)\s*>$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// A chapter with three or more parts ("5.4.1", "2.2.9.1.10"), or with two parts after a word
    /// naming a chapter ("kapitola 5.4", "viz 7.5"). A part is one or two digits, so dates such as
    /// "12.05.2019" and plain decimals such as "1.5" are left alone. The UN number is the four digits
    /// after "UN".
    /// </summary>
    private static readonly Regex Reference = new(
        @"(?<chapter>(?<![\w.])(?:\d{1,2}(?:\.\d{1,2}){2,}|(?<=\b(?:kapitol\w*|oddíl\w*|pododdíl\w*|viz|chapter|section|Kapitel|Abschnitt|Unterabschnitt)(?:\s|&nbsp;|&#160;)+)\d{1,2}\.\d{1,2})(?![\w]|\.\d))"
        + @"|(?<un>(?<=\bUN(?:\s|&nbsp;|&#160;)?)(?<!\d)\d{4}(?!\d))",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// opt is not used; callers pass null.
    /// </summary>
    public static string AddLinks(string html, object? opt = null)
    {
        if (string.IsNullOrEmpty(html))
        {
            return html;
        }

        var result = new StringBuilder(html.Length + 64);
        var skipDepth = 0;
        var position = 0;

        foreach (Match tag in Tag.Matches(html))
        {
            AppendText(result, html.Substring(position, tag.Index - position), skipDepth > 0);
            result.Append(tag.Value);

            if (SkippedElementStart.IsMatch(tag.Value))
            {
                skipDepth++;
            }
            else if (skipDepth > 0 && SkippedElementEnd.IsMatch(tag.Value))
            {
                skipDepth--;
            }

            position = tag.Index + tag.Length;
        }

        AppendText(result, html.Substring(position), skipDepth > 0);
        return result.ToString();
    }

    public static Task<string> AddLinksAsync(string html)
    {
        return Task.Run(() => AddLinks(html));
    }

    private static void AppendText(StringBuilder result, string text, bool skip)
    {
        if (skip || text.Length == 0)
        {
            result.Append(text);
            return;
        }

        result.Append(Reference.Replace(text, m => $"<a href=\"{m.Value}\">{m.Value}</a>"));
    }
}
