// Stand-in for DevExpress.XtraReports.UI.XtraReport (DevExpress reporting package): only the members this project calls.
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI;

/// <summary>
/// A report that keeps its bands and their controls with the values put in them. Printing does
/// nothing; the PDF and DOCX exports write the report's texts to the file as UTF-8 text.
/// </summary>
public class XtraReport : XRControl, ISupportInitialize
{
    public XtraReport() : base(new BandCollection())
    {
    }

    /// <summary>The report's bands; they are also its <see cref="XRControl.Controls"/>.</summary>
    public BandCollection Bands => (BandCollection)Controls;

    public object? DataSource { get; set; }
    public XRWatermark Watermark { get; } = new();
    public bool DrawWatermark { get; set; }
    public ExportOptions ExportOptions { get; } = new();
    public bool Landscape { get; set; }
    public Margins? Margins { get; set; }
    public int PageHeight { get; set; }
    public int PageWidth { get; set; }
    public PaperKind PaperKind { get; set; }
    public string Version { get; set; } = "";

    void ISupportInitialize.BeginInit()
    {
    }

    void ISupportInitialize.EndInit()
    {
    }

    public Task PrintAsync() => Task.CompletedTask;

    public Task ExportToPdfAsync(string path) => File.WriteAllTextAsync(path, GetTexts(), Encoding.UTF8);

    public Task ExportToDocxAsync(string path, DocxExportOptions options) => File.WriteAllTextAsync(path, GetTexts(), Encoding.UTF8);

    /// <summary>One line per text: label and cell texts, check boxes as [x]/[ ] before their text.</summary>
    private string GetTexts()
    {
        var sb = new StringBuilder();
        if (DrawWatermark && !string.IsNullOrEmpty(Watermark.Text))
            sb.AppendLine(Watermark.Text);
        foreach (var band in Bands)
            AppendTexts(sb, band);
        return sb.ToString();
    }

    private static void AppendTexts(StringBuilder sb, XRControl control)
    {
        if (control is XRCheckBox checkBox)
            sb.AppendLine(((checkBox.Checked ? "[x] " : "[ ] ") + checkBox.Text).TrimEnd());
        else if (!string.IsNullOrEmpty(control.Text))
            sb.AppendLine(control.Text);

        foreach (var child in control.Controls)
            AppendTexts(sb, child);

        if (control is Band band)
            foreach (var subBand in band.SubBands)
                AppendTexts(sb, subBand);
    }
}
