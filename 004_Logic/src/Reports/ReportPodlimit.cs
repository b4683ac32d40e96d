/*
 * Builds a DevExpress report that lists PodlimitDto items and shows load status, category sums and
 * a calculated amount. The constructor binds the items to the detail report band, fills the status
 * and summary labels, and localizes the headers from the database and from resources. During
 * printing, the BeforePrint handler wired in InitializeComponent copies each current row's fields
 * into the row cells.
 */
using DevExpress.XtraReports.UI;
using Logic.Config;
using Data;
using Logic.HelperModels;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Text;
using Logic.Localization;
using Data.Contexts;
using DevExpress.XtraReports;
using Logic.HelperModels.Dto;

namespace Logic.Reports
{
    public partial class ReportPodlimit : XtraReport
    {
        private readonly LanguageCode _lang;
        /// <summary>
        /// Shown in every row cell when the current row is not a PodlimitDto.
        /// </summary>
        private const string _emptyValue = "-";

        public ReportPodlimit(
            IEnumerable<PodlimitDto> items,
            IEnumerable<PodlimitCategorySumDto> categorySums,
            bool isCommonLoadAllowed,
            string commonLoadStatus,
            string underLimitStatus,
            decimal sum,
            LanguageCode lang
            )
        {
            // Must run first: it loads the controls from the layout and assigns them to the fields
            // used below, which are null until then.
            InitializeComponent();

            _lang = lang;

            DetailReportMatterTable.DataSource = items;

            lblCommonLoadStatus.Text = commonLoadStatus;
            // Green when common loading is allowed, red otherwise.
            lblCommonLoadStatus.ForeColor = isCommonLoadAllowed ? System.Drawing.Color.Green : System.Drawing.Color.Red;

            lblUnderLimitStatus.Text = underLimitStatus;

            var categorySumsText = new StringBuilder();
            foreach (var categorySum in categorySums)
            {
                // One line per category, title and sum separated by a space; no categories leaves
                // the summary empty.
                categorySumsText.AppendLine($"{categorySum.Title} {categorySum.Sum}");
            }
            lblSummary.Text = categorySumsText.ToString();

            //Loc
            using var db = DbHelper.GetContext();

            thUn.Text = Localize(db, "SUN");
            thName.Text = Localize(db, "SName");
            thClass.Text = Localize(db, "SClass");
            thClassCode.Text = Localize(db, "SClassCode");
            thCaseClass.Text = Localize(db, "SCaseClass");
            thAmount.Text = Localize(db, "SCount");
            thUnit.Text = Localize(db, "SUnit");

            var culture = TextLocalizer.GetCultureByLang(lang);
            thActualClass.Text = Localization.Gen.ResourceManager.GetString("underLimit_transportCategory", culture);
            lblSum.Text = Localization.Gen.ResourceManager.GetString("underLimit_calculatedAmount", culture) + ": " + sum.ToString();

            ReportUtils.ApplyDemoWatermarkIfApplicable(this);
            // The title key is "STitle" followed by the configured rule text.
            ReportUtils.SetupExportFileName(this, Localize(db, "STitle" + StaticConfig.Rule.Text));
        }

        private string Localize(PellatoContext db, string name)
        {
            // Looks the key up in the "podlimit" group, using the language enum's name.
            return DbHelper.GetWord(db, name, "podlimit", _lang.ToString());
        }

        private void DetailMatterTable_BeforePrint(object sender, PrintEventArgs e)
        {
            // The "as" cast yields null for a missing row or a row of another type, which falls
            // into the placeholder branch.
            var currentRow = DetailReportMatterTable.GetCurrentRow() as PodlimitDto;
            if (currentRow == null)
            {
                cellUn.Text = _emptyValue;
                cellName.Text = _emptyValue;
                cellClass.Text = _emptyValue;
                cellClassCode.Text = _emptyValue;
                cellCaseClass.Text = _emptyValue;
                cellActualClass.Text = _emptyValue;
                cellAmount.Text = _emptyValue;
                cellUnit.Text = _emptyValue;
                return;
            }

            cellUn.Text = currentRow.Un;
            cellName.Text = currentRow.Name;
            cellClass.Text = currentRow.Class;
            cellClassCode.Text = currentRow.ClassCode;
            cellCaseClass.Text = currentRow.CaseClass;
            cellActualClass.Text = currentRow.ActualClass;
            cellAmount.Text = currentRow.Amount.ToString();
            cellUnit.Text = currentRow.Unit.ToString();
        }
    }
}
