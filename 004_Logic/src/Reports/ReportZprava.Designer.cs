namespace Logic.Reports
{
    public partial class ReportZprava
    {
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.XRCheckBox cbRailway;
        private DevExpress.XtraReports.UI.XRCheckBox cbRoad;
        private DevExpress.XtraReports.UI.XRCheckBox cbRailTrans1;
        private DevExpress.XtraReports.UI.XRCheckBox cbRailTrans2;
        private DevExpress.XtraReports.UI.XRCheckBox cbRailTrans3;
        private DevExpress.XtraReports.UI.XRCheckBox cbRailTrans4;
        private DevExpress.XtraReports.UI.XRCheckBox cbRoadTrans1;
        private DevExpress.XtraReports.UI.XRCheckBox cbRoadTrans2;
        private DevExpress.XtraReports.UI.XRCheckBox cbRoadTrans3;
        private DevExpress.XtraReports.UI.XRCheckBox cbTopo1;
        private DevExpress.XtraReports.UI.XRCheckBox cbTopo2;
        private DevExpress.XtraReports.UI.XRCheckBox cbTopo3;
        private DevExpress.XtraReports.UI.XRCheckBox cbTopo4;
        private DevExpress.XtraReports.UI.XRCheckBox cbWeather1;
        private DevExpress.XtraReports.UI.XRCheckBox cbWeather2;
        private DevExpress.XtraReports.UI.XRCheckBox cbWeather3;
        private DevExpress.XtraReports.UI.XRCheckBox cbWeather4;
        private DevExpress.XtraReports.UI.XRCheckBox cbWeather5;
        private DevExpress.XtraReports.UI.XRCheckBox cbWeather6;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc1;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc2;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc3;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc4;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc5;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc6;
        private DevExpress.XtraReports.UI.XRCheckBox cbIncidentDesc7;
        private DevExpress.XtraReports.UI.XRCheckBox cbEventReason1;
        private DevExpress.XtraReports.UI.XRCheckBox cbEventReason2;
        private DevExpress.XtraReports.UI.XRCheckBox cbEventReason3;
        private DevExpress.XtraReports.UI.XRCheckBox cbEventReason4;
        private DevExpress.XtraReports.UI.XRCheckBox cbDead;
        private DevExpress.XtraReports.UI.XRCheckBox cbHurt;
        private DevExpress.XtraReports.UI.XRCheckBox cbLeak1;
        private DevExpress.XtraReports.UI.XRCheckBox cbLeak2;
        private DevExpress.XtraReports.UI.XRCheckBox cbLeak3;
        private DevExpress.XtraReports.UI.XRCheckBox cbDamage1;
        private DevExpress.XtraReports.UI.XRCheckBox cbDamage2;
        private DevExpress.XtraReports.UI.XRCheckBox cbOrgan1;
        private DevExpress.XtraReports.UI.XRCheckBox cbOrgan2;
        private DevExpress.XtraReports.UI.XRCheckBox cbYesOrgan1;
        private DevExpress.XtraReports.UI.XRCheckBox cbYesOrgan2;
        private DevExpress.XtraReports.UI.XRLabel lbRailwayReg;
        private DevExpress.XtraReports.UI.XRLabel lbRoadReg;
        private DevExpress.XtraReports.UI.XRLabel lbRailPlaceCountry;
        private DevExpress.XtraReports.UI.XRLabel lbRailNumber;
        private DevExpress.XtraReports.UI.XRLabel lbRailKm;
        private DevExpress.XtraReports.UI.XRLabel lbRoadPlaceCountry;
        private DevExpress.XtraReports.UI.XRLabel lbDeadCount;
        private DevExpress.XtraReports.UI.XRLabel lbHurtCount;

        private void InitializeComponent()
        {
            var initializer = new DevExpress.XtraReports.ReportInitializer(this, "Logic.Prints.ReportZprava.repx");

            DetailReport = initializer.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            cbRailway = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRailway");
            cbRoad = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRoad");
            cbRailTrans1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRailTrans1");
            cbRailTrans2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRailTrans2");
            cbRailTrans3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRailTrans3");
            cbRailTrans4 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRailTrans4");
            cbRoadTrans1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRoadTrans1");
            cbRoadTrans2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRoadTrans2");
            cbRoadTrans3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbRoadTrans3");
            cbTopo1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbTopo1");
            cbTopo2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbTopo2");
            cbTopo3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbTopo3");
            cbTopo4 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbTopo4");
            cbWeather1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbWeather1");
            cbWeather2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbWeather2");
            cbWeather3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbWeather3");
            cbWeather4 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbWeather4");
            cbWeather5 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbWeather5");
            cbWeather6 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbWeather6");
            cbIncidentDesc1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc1");
            cbIncidentDesc2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc2");
            cbIncidentDesc3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc3");
            cbIncidentDesc4 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc4");
            cbIncidentDesc5 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc5");
            cbIncidentDesc6 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc6");
            cbIncidentDesc7 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbIncidentDesc7");
            cbEventReason1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbEventReason1");
            cbEventReason2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbEventReason2");
            cbEventReason3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbEventReason3");
            cbEventReason4 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbEventReason4");
            cbDead = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbDead");
            cbHurt = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbHurt");
            cbLeak1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbLeak1");
            cbLeak2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbLeak2");
            cbLeak3 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbLeak3");
            cbDamage1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbDamage1");
            cbDamage2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbDamage2");
            cbOrgan1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbOrgan1");
            cbOrgan2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbOrgan2");
            cbYesOrgan1 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbYesOrgan1");
            cbYesOrgan2 = initializer.GetControl<DevExpress.XtraReports.UI.XRCheckBox>("cbYesOrgan2");
            lbRailwayReg = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbRailwayReg");
            lbRoadReg = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbRoadReg");
            lbRailPlaceCountry = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbRailPlaceCountry");
            lbRailNumber = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbRailNumber");
            lbRailKm = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbRailKm");
            lbRoadPlaceCountry = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbRoadPlaceCountry");
            lbDeadCount = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbDeadCount");
            lbHurtCount = initializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("lbHurtCount");
        }
    }
}
