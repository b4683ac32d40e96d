/*
 * Holds one report, already built, for a view to display; it is set once, when the view model is
 * constructed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.XtraReports.UI;

namespace Logic.ViewModels;

public partial class ReportViewModel : BaseViewModel
{
    [ObservableProperty]
    private XtraReport _report;
    
    public ReportViewModel(XtraReport report)
    {
        Report = report;
    }
}
