/*
 * Extension and static helpers that print, preview and export DevExpress reports, and that turn
 * HTML into DOCX or PDF. Each export method gives the resolved file handler a callback and turns
 * on AskToOpen; the handler supplies a path and runs the callback with it to write the file. HTML
 * exports encode the markup as UTF-8, load it into a RichEditDocumentServer on a thread-pool
 * thread, and save it as OpenXml or export it to PDF. The file handler is resolved from DI once,
 * on first use of the class, so the container must be ready before any helper here is called.
 */
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using Logic.Helpers;
using Logic.Services;
using Logic.Services.Abstractions;
using Logic.Config;

namespace Logic.Reports;

public static class ReportUtils
{
    private static readonly IFileHandler _fileHandler;

    /// <summary>
    /// Runs once, before the first use of the type. If resolution throws, every later use of
    /// ReportUtils fails with a TypeInitializationException.
    /// </summary>
    static ReportUtils()
    {
        _fileHandler = DI.Resolve<IFileHandler>();
    }

    public static async Task PrintAsync(this XtraReport report) => await report.PrintAsync();

    /// <summary>
    /// The navigation service is resolved again on every call, unlike the cached file handler.
    /// </summary>
    public static async Task PrintPreviewAsync(this XtraReport report) => await DI.Resolve<Services.Abstractions.INavigationService>().PushReportViewAsync(report);

    public static async Task GetPathAndExportToPdfAsync(
        this XtraReport report,
        string fileNameWithoutExtension
    )
    {
        await _fileHandler.SavePdfAsync(
            new SaveFileOptions
            {
                FileNameWithoutExtension = fileNameWithoutExtension,
                Callback = (path) => report.ExportToPdfAsync(path),
                AskToOpen = true,
            }
        );
    }

    public static async Task GetPathAndExportToDocxAsync(
        this XtraReport report,
        string fileNameWithoutExtension
    )
    {
        await _fileHandler.SaveDocxAsync(
            new SaveFileOptions
            {
                FileNameWithoutExtension = fileNameWithoutExtension,
                Callback = (path) => report.ExportToDocxAsync(path, new DocxExportOptions()
                {
                    AllowFloatingPictures = false,
                    ExportPageBreaks = true,
                    ExportMode = DocxExportMode.SingleFilePageByPage,
                    TableLayout = false
                }),
                AskToOpen = true,
            }
        );
    }

    public static async Task GetPathAndExportHtmlToDocxAsync(
        string html,
        string fileNameWithoutExtension
    )
    {
        await _fileHandler.SaveDocxAsync(
            new SaveFileOptions
            {
                FileNameWithoutExtension = fileNameWithoutExtension,
                Callback = (path) => ExportHtmlToDocxAsync(html, path),
                AskToOpen = true,
            }
        );
    }

    /// <summary>
    /// The await sits inside the using block, so the memory stream stays open until loading and
    /// saving on the background thread have finished.
    /// </summary>
    private static async Task ExportHtmlToDocxAsync(string html, string path)
    {
        var richEditDocumentServer = new RichEditDocumentServer();
        var bytes = Encoding.UTF8.GetBytes(html);
        using (var ms = new MemoryStream(bytes))
        {
            await Task.Run(() =>
            {
                richEditDocumentServer.LoadDocument(ms);
                richEditDocumentServer.SaveDocument(path, DocumentFormat.OpenXml);
            });
        }
    }

    public static async Task GetPathAndExportHtmlToPdfAsync(
        string html,
        string fileNameWithoutExtension
    )
    {
        await _fileHandler.SavePdfAsync(
            new SaveFileOptions
            {
                FileNameWithoutExtension = fileNameWithoutExtension,
                Callback = (path) => ExportHtmlToPdfAsync(html, path),
                AskToOpen = true,
            }
        );
    }

    private static async Task ExportHtmlToPdfAsync(string html, string path)
    {
        var richEditDocumentServer = new RichEditDocumentServer();
        var bytes = Encoding.UTF8.GetBytes(html);
        using (var ms = new MemoryStream(bytes))
        {
            await Task.Run(() =>
            {
                richEditDocumentServer.LoadDocument(ms);
                richEditDocumentServer.ExportToPdf(path);
            });
        }
    }

    /// <summary>
    /// Does nothing unless the static config names the Demo version. The font size is changed only
    /// on Windows; on other systems the watermark keeps its existing font.
    /// </summary>
    public static void ApplyDemoWatermarkIfApplicable(this XtraReport report)
    {
        if (StaticConfig.Version != PellaToVersion.Demo) return;

        report.Watermark.Text = "DEMO";
        report.Watermark.TextTransparency = 200;
        report.Watermark.ShowBehind = true;
        if (OperatingSystem.IsWindows())
        {
            report.Watermark.Font = new Font(report.Watermark.Font.FontFamily, 100);
        }
        report.Watermark.ForeColor = Color.Black;
        report.Watermark.ImageTiling = true;
        report.DrawWatermark = true;
    }

    /// <summary>
    /// Sets the default file name offered when exporting from print preview.
    /// </summary>
    public static void SetupExportFileName(this XtraReport report, string name)
    {
        report.ExportOptions.PrintPreview.DefaultFileName = name;
    }
}
