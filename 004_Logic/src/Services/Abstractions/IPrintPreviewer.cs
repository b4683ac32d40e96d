/*
 * Shows a preview of a DevExpress XtraReport and returns nothing.
 */
namespace Logic.Services.Abstractions
{
    public interface IPrintPreviewer
    {
        void Preview(DevExpress.XtraReports.UI.XtraReport report);
    }
}
