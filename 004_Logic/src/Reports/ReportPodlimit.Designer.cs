namespace Logic.Reports
{
    public partial class ReportPodlimit
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportMatterTable;
        private DevExpress.XtraReports.UI.XRTable table2;
        private DevExpress.XtraReports.UI.XRTableRow tableRow2;
        private DevExpress.XtraReports.UI.XRTableCell thUn;
        private DevExpress.XtraReports.UI.XRTableCell thName;
        private DevExpress.XtraReports.UI.XRTableCell thClass;
        private DevExpress.XtraReports.UI.XRTableCell thClassCode;
        private DevExpress.XtraReports.UI.XRTableCell thActualClass;
        private DevExpress.XtraReports.UI.XRTableCell thCaseClass;
        private DevExpress.XtraReports.UI.XRTableCell thAmount;
        private DevExpress.XtraReports.UI.XRTableCell thUnit;
        private DevExpress.XtraReports.UI.XRPanel panel1;
        private DevExpress.XtraReports.UI.XRLabel lblUnderLimitStatus;
        private DevExpress.XtraReports.UI.XRLabel lblSum;
        private DevExpress.XtraReports.UI.XRLabel lblCommonLoadStatus;
        private DevExpress.XtraReports.UI.XRLabel lblSummary;
        private DevExpress.XtraReports.UI.DetailBand DetailMatterTable;
        private DevExpress.XtraReports.UI.XRTable table1;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableCell cellUn;
        private DevExpress.XtraReports.UI.XRTableCell cellName;
        private DevExpress.XtraReports.UI.XRTableCell cellClass;
        private DevExpress.XtraReports.UI.XRTableCell cellClassCode;
        private DevExpress.XtraReports.UI.XRTableCell cellActualClass;
        private DevExpress.XtraReports.UI.XRTableCell cellCaseClass;
        private DevExpress.XtraReports.UI.XRTableCell cellAmount;
        private DevExpress.XtraReports.UI.XRTableCell cellUnit;

        private void InitializeComponent()
        {
            var initializer = new DevExpress.XtraReports.ReportInitializer(this, "Logic.Prints.ReportPodlimit.repx");

            Detail = initializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            TopMargin = initializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            ReportFooter = initializer.GetControl<DevExpress.XtraReports.UI.ReportFooterBand>("ReportFooter");
            DetailReportMatterTable = initializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReportMatterTable");
            table2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>("table2");
            tableRow2 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow2");
            thUn = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thUn");
            thName = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thName");
            thClass = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thClass");
            thClassCode = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thClassCode");
            thActualClass = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thActualClass");
            thCaseClass = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thCaseClass");
            thAmount = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thAmount");
            thUnit = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("thUnit");
            panel1 = initializer.GetControl<DevExpress.XtraReports.UI.XRPanel>("panel1");
            lblUnderLimitStatus = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblUnderLimitStatus");
            lblSum = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblSum");
            lblCommonLoadStatus = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblCommonLoadStatus");
            lblSummary = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lblSummary");
            DetailMatterTable = initializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("DetailMatterTable");
            table1 = initializer.GetControl<DevExpress.XtraReports.UI.XRTable>("table1");
            tableRow1 = initializer.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
            cellUn = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellUn");
            cellName = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellName");
            cellClass = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellClass");
            cellClassCode = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellClassCode");
            cellActualClass = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellActualClass");
            cellCaseClass = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellCaseClass");
            cellAmount = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellAmount");
            cellUnit = initializer.GetControl<DevExpress.XtraReports.UI.XRTableCell>("cellUnit");

            DetailMatterTable.BeforePrint += DetailMatterTable_BeforePrint;
        }
    }
}
