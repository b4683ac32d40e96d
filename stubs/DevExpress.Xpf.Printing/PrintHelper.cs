// Stand-in for DevExpress.Xpf.Printing.PrintHelper (DevExpress WPF printing package): only the members this project calls.
using System.Windows;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Printing;

public static class PrintHelper
{
    /// <summary>Plain stand-in: there is no print preview, so nothing is shown.</summary>
    public static void ShowPrintPreviewDialog(Window owner, XtraReport report, string title)
    {
    }
}
