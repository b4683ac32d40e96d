/*
 * Fills a DevExpress report from one Zon record and its item rows. The constructor binds the
 * record to the main band and the items to DetailReport. FillFields then sets check boxes and
 * labels from the record's coded fields, and last the watermark and export-name helpers run.
 * InitializeComponent must come first, since it creates the controls these steps set.
 */
using Data.Models;
using Logic.HelperModels.Dto;
using System.Collections.Generic;

namespace Logic.Reports
{
    public partial class ReportZprava : DevExpress.XtraReports.UI.XtraReport
    {
        public ReportZprava(Zon zon, IEnumerable<ZonItemsWithMatterDto> items)
        {
            InitializeComponent();
            // Wrapping zon in a list gives the main band a one-row data source.
            DataSource = new List<Zon> { zon };
            DetailReport.DataSource = items;

            FillFields(zon);

            this.ApplyDemoWatermarkIfApplicable();
            this.SetupExportFileName($"Zpráva o nehodě {zon.Id}");
        }

        private void FillFields(Zon zon)
        {
            // A null record leaves every control at its designer default.
            if (zon == null) return;

            // "Z" ticks the railway box and shows Reg there, "S" does the same for the road side,
            // and any other value ticks neither.
            if (zon.Druh == "Z")
            {
                cbRailway.Checked = true;
                lbRailwayReg.Text = zon.Reg;
            }

            if (zon.Druh == "S")
            {
                cbRoad.Checked = true;
                lbRoadReg.Text = zon.Reg;
            }

            // Each box is ticked only when the code equals its digit, so at most one box in a
            // group is checked, and a null or unknown code checks none.
            cbRailTrans1.Checked = zon.RMisto == "1";
            cbRailTrans2.Checked = zon.RMisto == "2";
            cbRailTrans3.Checked = zon.RMisto == "3";
            lbRailPlaceCountry.Text = $"Místo/Stát: {zon.RMistoT}";

            cbRailTrans4.Checked = zon.RMisto == "4";
            lbRailNumber.Text = $"Číslo tratě: {zon.RTrat}";
            lbRailKm.Text = $"Kilometr: {zon.RTratKm}";

            cbRoadTrans1.Checked = zon.AMisto == "1";
            cbRoadTrans2.Checked = zon.AMisto == "2";
            cbRoadTrans3.Checked = zon.AMisto == "3";
            lbRoadPlaceCountry.Text = $"Místo/Stát: {zon.AMistoT}";

            // Each character of these strings is one flag; for example, Mistopis "0101" ticks
            // cbTopo2 and cbTopo4.
            cbTopo1.Checked = LoadBooleanFromString(zon.Mistopis, 0);
            cbTopo2.Checked = LoadBooleanFromString(zon.Mistopis, 1);
            cbTopo3.Checked = LoadBooleanFromString(zon.Mistopis, 2);
            cbTopo4.Checked = LoadBooleanFromString(zon.Mistopis, 3);

            cbWeather1.Checked = LoadBooleanFromString(zon.Pocasi, 0);
            cbWeather2.Checked = LoadBooleanFromString(zon.Pocasi, 1);
            cbWeather3.Checked = LoadBooleanFromString(zon.Pocasi, 2);
            cbWeather4.Checked = LoadBooleanFromString(zon.Pocasi, 3);
            cbWeather5.Checked = LoadBooleanFromString(zon.Pocasi, 4);
            cbWeather6.Checked = LoadBooleanFromString(zon.Pocasi, 5);

            cbIncidentDesc1.Checked = LoadBooleanFromString(zon.Popis, 0);
            cbIncidentDesc2.Checked = LoadBooleanFromString(zon.Popis, 1);
            cbIncidentDesc3.Checked = LoadBooleanFromString(zon.Popis, 2);
            cbIncidentDesc4.Checked = LoadBooleanFromString(zon.Popis, 3);
            cbIncidentDesc5.Checked = LoadBooleanFromString(zon.Popis, 4);
            cbIncidentDesc6.Checked = LoadBooleanFromString(zon.Popis, 5);
            cbIncidentDesc7.Checked = LoadBooleanFromString(zon.Popis, 6);

            cbEventReason1.Checked = zon.Pricina == "1";
            cbEventReason2.Checked = zon.Pricina == "2";
            cbEventReason3.Checked = zon.Pricina == "3";
            cbEventReason4.Checked = zon.Pricina == "4";

            cbDead.Checked = zon.Mrtvi.GetValueOrDefault();
            // The count is shown only when the box is ticked, so a null Mrtvi also hides MrtviP.
            lbDeadCount.Text = cbDead.Checked ? $"(Počet: {zon.MrtviP})" : "";

            cbHurt.Checked = zon.Zraneni.GetValueOrDefault();
            lbHurtCount.Text = cbHurt.Checked ? $"(Počet: {zon.ZraneniP})" : "";

            cbLeak1.Checked = zon.Unik == "1";
            cbLeak2.Checked = zon.Unik == "2";
            cbLeak3.Checked = zon.Unik == "3";

            cbDamage1.Checked = zon.Skody == "1";
            cbDamage2.Checked = zon.Skody == "2";

            cbOrgan1.Checked = zon.Organy.GetValueOrDefault();
            cbYesOrgan1.Checked = LoadBooleanFromString(zon.OrganyAno, 0);
            cbYesOrgan2.Checked = LoadBooleanFromString(zon.OrganyAno, 1);

            // A null Organy leaves both cbOrgan1 and cbOrgan2 unticked.
            cbOrgan2.Checked = zon.Organy == false;
        }

        /// <summary>
        /// Returns true only for a '1' at pos; null, empty or too-short strings give false rather
        /// than throwing, so ("10", 2) is false.
        /// </summary>
        private bool LoadBooleanFromString(string? data, int pos)
        {
            return !string.IsNullOrEmpty(data) && data.Length > pos && data[pos] == '1';
        }
    }
}
