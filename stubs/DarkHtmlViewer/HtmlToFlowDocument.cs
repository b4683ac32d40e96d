// Part of the DarkHtmlViewer stand-in: turns HTML into a plain FlowDocument (text, paragraphs, bold/italic,
// links), remembering which paragraph holds each id/anchor name so the viewer can scroll to it.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using HtmlAgilityPack;

namespace DarkHtmlViewer;

internal sealed class HtmlToFlowDocument
{
    private static readonly HashSet<string> Skipped = new(StringComparer.OrdinalIgnoreCase)
        { "head", "script", "style", "title", "meta", "link", "noscript" };

    private static readonly HashSet<string> Blocks = new(StringComparer.OrdinalIgnoreCase)
        { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "ul", "ol", "tr", "table", "thead", "tbody",
          "section", "article", "header", "footer", "blockquote", "pre", "hr", "dl", "dt", "dd", "body", "html" };

    private static readonly Regex Whitespace = new(@"\s+", RegexOptions.Compiled);

    private readonly FlowDocument _document = new();
    private readonly Dictionary<string, Paragraph> _anchors = new();
    private readonly List<string> _pendingAnchors = new();
    private readonly Action<string> _linkClicked;
    private Paragraph? _current;

    private HtmlToFlowDocument(Action<string> linkClicked) => _linkClicked = linkClicked;

    public static (FlowDocument Document, Dictionary<string, Paragraph> Anchors) Convert(string? html, Action<string> linkClicked)
    {
        var converter = new HtmlToFlowDocument(linkClicked);
        if (!string.IsNullOrEmpty(html))
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            converter.Walk(doc.DocumentNode, null);
        }
        converter.FlushAnchors();
        return (converter._document, converter._anchors);
    }

    private void Walk(HtmlNode node, Span? parent)
    {
        switch (node.NodeType)
        {
            case HtmlNodeType.Document:
                WalkChildren(node, parent);
                return;
            case HtmlNodeType.Text:
                var text = Whitespace.Replace(HtmlEntity.DeEntitize(node.InnerText), " ");
                if (text.Length == 0 || (text == " " && _current is null && parent is null))
                    return;
                AddInline(new Run(text), parent);
                return;
            case HtmlNodeType.Element:
                break;
            default:
                return;
        }

        var name = node.Name;
        if (Skipped.Contains(name))
            return;
        if (name.Equals("br", StringComparison.OrdinalIgnoreCase))
        {
            AddInline(new LineBreak(), parent);
            return;
        }

        var id = node.GetAttributeValue("id", null!)
                 ?? (name.Equals("a", StringComparison.OrdinalIgnoreCase) ? node.GetAttributeValue("name", null!) : null);

        if (Blocks.Contains(name))
        {
            _current = null;
            if (id != null)
                _pendingAnchors.Add(id);
            WalkChildren(node, null);
            _current = null;
            return;
        }

        if (id != null)
        {
            if (_current != null)
                _anchors[id] = _current;
            else
                _pendingAnchors.Add(id);
        }

        // Only links, bold, italic and underline get their own formatting here. Every other inline
        // element, img included, adds just its text, so images never appear.
        Span? span = name.ToLowerInvariant() switch
        {
            "a" when node.Attributes["href"] != null => CreateLink(HtmlEntity.DeEntitize(node.GetAttributeValue("href", string.Empty))),
            "b" or "strong" => new Bold(),
            "i" or "em" => new Italic(),
            "u" => new Underline(),
            _ => null,
        };

        if (span != null)
        {
            AddInline(span, parent);
            WalkChildren(node, span);
        }
        else
        {
            WalkChildren(node, parent);
        }

        // Table cells stay on their row's line, separated by a tab.
        if (name.Equals("td", StringComparison.OrdinalIgnoreCase) || name.Equals("th", StringComparison.OrdinalIgnoreCase))
            AddInline(new Run("\t"), parent);
    }

    private void WalkChildren(HtmlNode node, Span? parent)
    {
        foreach (var child in node.ChildNodes)
            Walk(child, parent);
    }

    private Hyperlink CreateLink(string href)
    {
        var link = new Hyperlink();
        link.Click += (_, _) => _linkClicked(href);
        return link;
    }

    private void AddInline(Inline inline, Span? parent)
    {
        if (parent != null)
            parent.Inlines.Add(inline);
        else
            EnsureParagraph().Inlines.Add(inline);
    }

    private Paragraph EnsureParagraph()
    {
        if (_current is null)
        {
            _current = new Paragraph { Margin = new Thickness(0, 0, 0, 6) };
            _document.Blocks.Add(_current);
            FlushAnchors();
        }
        return _current;
    }

    private void FlushAnchors()
    {
        if (_pendingAnchors.Count == 0)
            return;
        var target = _current ?? _document.Blocks.LastBlock as Paragraph;
        if (target is null)
        {
            target = new Paragraph();
            _document.Blocks.Add(target);
        }
        foreach (var id in _pendingAnchors)
            _anchors[id] = target;
        _pendingAnchors.Clear();
    }
}
