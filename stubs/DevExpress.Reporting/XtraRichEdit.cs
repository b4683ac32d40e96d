// Stand-in for DevExpress.XtraRichEdit (DevExpress rich edit document server): only the members this project calls.
using System.IO;
using System.Linq;
using System.Text;
using HtmlAgilityPack;

namespace DevExpress.XtraRichEdit;

public enum DocumentFormat
{
    OpenXml,
}

/// <summary>
/// Keeps the loaded HTML; saving and PDF export write the document's text (tags stripped) as UTF-8.
/// Nothing is laid out or drawn.
/// </summary>
public class RichEditDocumentServer
{
    private string _html = "";

    public void LoadDocument(Stream stream)
    {
        using var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, leaveOpen: true);
        _html = reader.ReadToEnd();
    }

    public void SaveDocument(string path, DocumentFormat format) => File.WriteAllText(path, GetText(), Encoding.UTF8);

    public void ExportToPdf(string path) => File.WriteAllText(path, GetText(), Encoding.UTF8);

    private string GetText()
    {
        var doc = new HtmlDocument();
        doc.LoadHtml(_html);
        var texts = doc.DocumentNode.DescendantsAndSelf()
            .Where(n => n.NodeType == HtmlNodeType.Text && n.ParentNode?.Name is not ("script" or "style"))
            .Select(n => HtmlEntity.DeEntitize(n.InnerText).Trim())
            .Where(t => t.Length > 0);
        return string.Join("\n", texts);
    }
}
