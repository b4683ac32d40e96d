// Stand-in for DevExpress.XtraReports.UI.XtraReport (DevExpress reporting package): only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI;

/// <summary>
/// A report that keeps its bands and their controls with the values put in them. Printing does
/// nothing; the PDF and DOCX exports print the report's texts to the file as UTF-8 text, the
/// report's bands with the first row of its DataSource as their current row.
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
        var row = (DataSource as IEnumerable)?.Cast<object>().FirstOrDefault();
        foreach (var band in Bands)
            AppendTexts(sb, band, row);
        return sb.ToString();
    }

    private static void AppendTexts(StringBuilder sb, XRControl control, object? row)
    {
        control.RaiseBeforePrint(row);
        if (control is XRCheckBox checkBox)
            sb.AppendLine(((checkBox.Checked ? "[x] " : "[ ] ") + checkBox.Text).TrimEnd());
        else if (!string.IsNullOrEmpty(control.Text))
            sb.AppendLine(control.Text);

        foreach (var child in control.Controls)
            AppendTexts(sb, child, row);

        if (control is Band band)
            foreach (var subBand in band.SubBands)
                AppendTexts(sb, subBand, row);

        if (control is DetailReportBand detailReport)
            foreach (var detailRow in detailReport.DataSource as IEnumerable ?? Array.Empty<object>())
            {
                detailReport.CurrentRow = detailRow;
                foreach (var detailBand in detailReport.Bands)
                    AppendTexts(sb, detailBand, detailRow);
            }
    }
}
