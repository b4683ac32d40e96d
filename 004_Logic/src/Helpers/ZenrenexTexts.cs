/*
 * Reads chapter texts stored per version and language, cuts named parts out of them, and renders
 * an HTML page in two variants. The static constructor resolves IAppSettings from DI, so that
 * service must be registered before any member is used. GetZenrenexTexts loads one chapter row,
 * decrypts it with the ICryptor from DI, and joins the parts found between <!--{part}START--> and
 * <!--{part}END--> markers. The other text overloads add a single part, their own database context
 * or a thread-pool thread around it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Data.Contexts;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Predpisy;
using Logic.Services.Abstractions;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.Helpers;

public static class ZenrenexTexts
{
    private static readonly IAppSettings _settings;

    static ZenrenexTexts()
    {
        _settings = DI.Resolve<IAppSettings>();
    }

    /// <summary>
    /// Runs on a thread-pool thread. A scrollToAnElement script is appended to the body, then one
    /// template renders twice. The first render gets no extra CSS and has its del tags stripped;
    /// the second runs after showchanges.css is added to the model.
    /// </summary>
    public static async Task<HtmlCode> PrepareHtmlCodeAsync(string html)
    {
        return await Task.Run(() =>
        {
            html = Logic.Helpers.Html.ReplaceImageDirPlaceholder(html);
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);

            // na konec body pridat znaky pro jump na zmeny
            var body = doc.DocumentNode.SelectSingleNode("//body");
            var style = doc.DocumentNode.SelectSingleNode("//style");

            var script = new HtmlAgilityPack.HtmlNode(HtmlAgilityPack.HtmlNodeType.Element, doc, 0)
            {
                Name = "script",
                InnerHtml = "function scrollToAnElement(elementName){ var elem = document.getElementsByName(elementName)[0]; elem.scrollIntoView(); }"
            };
            // An HTML string with no body element makes body null, and this line then throws.
            body.AppendChild(script);

            var model = new SingleStringModel(body.InnerHtml)
            {
                Style = style?.InnerHtml
            };
            var template = new SingleStringTemplate(model);
            string normalHtml = template.Transform();
            // Applied to the first render only, so the variant with changes keeps its del tags.
            normalHtml = Logic.Helpers.Html.DeleteAllDelTags(normalHtml);

            string cssPath = Path.Combine(_settings.CssPath.Value, "showchanges.css");
            // The model is changed after the first render, so only the second Transform call
            // includes this stylesheet.
            model.Css.Add(cssPath);
            string changesHtml = template.Transform();

            return new HtmlCode
            {
                CodeWithChanges = changesHtml,
                CodeWithoutChanges = normalHtml
            };
        });
    }

    /// <summary>
    /// Empty text comes back as it is. An empty part gives the whole text with the image folder
    /// placeholder replaced. Otherwise every block for the part is joined in order, and having no
    /// block gives "", without the title.
    /// </summary>
    public static string GetZenrenexPart(string text, string part, bool addTitle = false)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        if (string.IsNullOrEmpty(part))
        {
            return Logic.Helpers.Html.ReplaceImageDirPlaceholder(text);
        }

        // Escaping makes part names with regex characters such as '.' or '(' match literally.
        string escapedPart = Regex.Escape(part);

        // The lazy +? stops each block at its nearest END marker. Repeated blocks are captured
        // separately and do not swallow the text between them.
        MatchCollection matches = Regex.Matches(text, $@"<!--{escapedPart}START-->(?<value>(.|\n)+?)<!--{escapedPart}END-->");
        if (matches.Count == 0)
        {
            return string.Empty;
        }

        string result = string.Empty;
        if (addTitle)
        {
            result = $"<strong>{part}</strong><br>";
        }

        foreach (Match m in matches)
        {
            result += m.Groups["value"].ToString();
        }

        result = Logic.Helpers.Html.ReplaceImageDirPlaceholder(result);
        return result;
    }

    /// <summary>
    /// Only the first row matching version, language and chapter is used. A missing row gives "",
    /// and parts with no match add nothing.
    /// </summary>
    public static string GetZenrenexTexts(PellatoContext db, string chapter, IEnumerable<string> parts, ZenrenexVersion version, LanguageCode lang, bool addTitle = false)
    {
        var cryptor = DI.Resolve<ICryptor>();

        var zenrenex = db.Predpisy.FirstOrDefault(a => a.Version == version.Code && a.Lang == lang.ToString() && a.Kapitola == chapter);
        if (zenrenex == default)
        {
            return string.Empty;
        }

        var text = cryptor.Decrypt(zenrenex.Text);
        StringBuilder sb = new StringBuilder();
        foreach (string part in parts)
        {
            string result = GetZenrenexPart(text, part, addTitle);
            if (!string.IsNullOrEmpty(result))
            {
                sb.Append(result);
            }
        }

        return sb.ToString();
    }

    public static string GetZenrenexTexts(string chapter, IEnumerable<string> parts, ZenrenexVersion version, LanguageCode lang, bool addTitle = false)
    {
        // Opens a context for this one call and disposes it on return.
        using var db = Data.DbHelper.GetContext();
        return GetZenrenexTexts(db, chapter, parts, version, lang, addTitle);
    }

    public static string GetZenrenexText(string chapter, string part, ZenrenexVersion version, LanguageCode lang, bool addTitle = false)
    {
        return GetZenrenexTexts(chapter, new[]
        {
            part
        }, version, lang, addTitle);
    }

    public static string GetZenrenexText(PellatoContext db, string chapter, string part, ZenrenexVersion version, LanguageCode lang, bool addTitle = false)
    {
        return GetZenrenexTexts(db, chapter, new[]
        {
            part
        }, version, lang, addTitle);
    }

    /// <summary>
    /// Runs the same synchronous lookup on a thread-pool thread.
    /// </summary>
    public static async Task<string> GetZenrenexTextAsync(string chapter, string part, ZenrenexVersion version, LanguageCode lang, bool addTitle = false)
    {
        return await Task.Run(() =>
        {
            return GetZenrenexTexts(chapter, new[]
            {
                part
            }, version, lang, addTitle);
        });
    }
}
