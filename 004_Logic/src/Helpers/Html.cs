/*
 * Provides string helpers for HTML fragments: removing <del> elements, highlighting a search term
 * in text, reducing markup to plain text, swapping literal escaped line-break text, and filling in
 * the images-folder placeholder. All work on strings, with HtmlAgilityPack used only for the <del>
 * removal. App settings are resolved lazily, on first placeholder replacement.
 */
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Logic.Features.Settings;

namespace Logic.Helpers;

public static class Html
{
    private static readonly Lazy<IAppSettings> _settings = new(DI.Resolve<IAppSettings>);

    public static string DeleteAllDelTags(string inputCode)
    {
        var htmlDocument = new HtmlDocument();
        htmlDocument.LoadHtml(inputCode);

        // SelectNodes returns null rather than an empty collection when nothing matches, hence the
        // check.
        var listToDelete = htmlDocument.DocumentNode.SelectNodes("//del");

        if (listToDelete != null)
        {
            foreach (var node in listToDelete)
            {
                node.Remove();
            }
        }

        var str = htmlDocument.DocumentNode.OuterHtml;

        return str;
    }

    /// <summary>
    /// Highlights searched text
    /// </summary>
    public static string HighlightSearchedText(string inputCode, string searchedText)
    {
        string outputCode;
        var replacement = "$1<span style=\"background-color:yellow\">$2</span>$3";
        // Matches only text between a '>' and the next '<', so tag attributes are untouched. Each
        // match consumes up to that '<', so only the first hit per text run is wrapped: ">a cat
        // cat<" highlights only the first "cat".
        var toBeReplaced = "(>[^<>]*?)(" + Regex.Escape(searchedText.Trim()) + ")([^<>]*?<)";
        outputCode = Regex.Replace(inputCode, toBeReplaced, replacement, RegexOptions.IgnoreCase);
        return outputCode;
    }

    public static string? StripAllHtml(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return text;
        }

        // Breaks become newlines before tags are stripped, otherwise they would vanish with the
        // other tags.
        string step1 = Regex.Replace(text, @"<br\s*/?>", Environment.NewLine);
        string step2 = Regex.Replace(step1, @"<.*?>", string.Empty);
        // Only &nbsp; is decoded; other entities stay as written.
        string step3 = Regex.Replace(step2, "&nbsp;", " ");

        return step3?.Trim();
    }

    public static string? ReplaceHtmlLineBreaks(string? text, string newLineBreak)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        // Matches the literal characters backslash-r backslash-n, with up to two extra backslashes
        // before each, not actual CR/LF characters.
        return Regex.Replace(text, @"\\?\\?\\r\\?\\?\\n", newLineBreak);
    }

    public static string ReplaceImageDirPlaceholder(string html)
    {
        if (string.IsNullOrEmpty(html))
            return html;

        // The braces are not a valid quantifier, so the placeholder is matched literally; '$' in
        // the configured path would be read as a substitution.
        return Regex.Replace(
            html,
            "{images_dir}images",
            _settings.Value.ImagesForHtmlPath.Value
        );
    }
}
