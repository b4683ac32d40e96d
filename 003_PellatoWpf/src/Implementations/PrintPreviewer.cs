/*
 * Shows a DevExpress print preview dialog for a report, titled with the localized print preview
 * text and owned by the active window or, when none is active, the main window.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using Logic.Localization;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Implementations;

public class PrintPreviewer : IPrintPreviewer
{
    public void Preview(XtraReport report)
    {
        PrintHelper.ShowPrintPreviewDialog(GetActiveWindow(), report, Gen.common_printPreview);
    }

    private Window GetActiveWindow()
    {
        return Application.Current.Windows.OfType<Window>().FirstOrDefault(a => a.IsActive) ?? Application.Current.MainWindow;
    }
}
