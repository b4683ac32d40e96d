/*
 * Builds the CMR print of one note and its items. InitializeComponent first binds the controls of
 * the embedded layout. The constructor then fills them in place with fixed bilingual box captions,
 * addresses looked up through ReportNakladniList.GetAddress, and item rows made by
 * ReportNakladniList.CreateRow. All of this uses one database context, which is disposed when the
 * constructor returns.
 */
using System.Linq;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Logic.HelperModels.Dto;
using Logic.Localization;
using Common = Logic.Helpers.Common;

namespace Logic.Reports;

/// <summary>
/// CMR consignment note for the same data as the consignment note. Its captions are the fixed,
/// numbered CMR boxes in Czech and English, so it takes no language.
/// </summary>
public class ReportCmr : XtraReport
{
    /// <summary>
    /// Each control is bound by its layout name in InitializeComponent, so a control renamed in the
    /// layout needs the same string changed there.
    /// </summary>
    private DetailBand Detail;
    private XRLabel lbTitle;
    private XRLabel lbSender;
    private XRLabel fldSender;
    private XRLabel lbRecipient;
    private XRLabel fldRecipient;
    private XRLabel lbUnloadingPlace;
    private XRLabel fldUnloadingPlace;
    private XRLabel lbLoadingPlace;
    private XRLabel fldLoadingPlace;
    private XRTable tableItems;
    private XRLabel lbCarrier;
    private XRLabel fldCarrier;
    private XRLabel lbSuccessiveCarrier;
    private XRLabel fldSuccessiveCarrier;
    private XRLabel lbLicplate;
    private XRLabel fldLicplate;

    public ReportCmr(Nl nl, DarkObservableCollection<NlItemsWithMatterDto> items)
    {
        // Must run first: the fill steps below write to the controls created here.
        InitializeComponent();
        // One context serves every address lookup below and is disposed when the constructor ends.
        using var db = DbHelper.GetContext();

        // The title shows the note's Cislo, while the export file name at the end uses its Id.
        lbTitle.Text = $"CMR {nl.Cislo}";
        lbSender.Text = "1 Odesílatel / Sender";
        fldSender.Text = ReportNakladniList.GetAddress(db, nl.OdesilatelId);
        lbRecipient.Text = "2 Příjemce / Consignee";
        fldRecipient.Text = ReportNakladniList.GetAddress(db, nl.PrijemceId);
        lbUnloadingPlace.Text = "3 Místo určení / Place of delivery";
        fldUnloadingPlace.Text = ReportNakladniList.GetAddress(db, nl.VykladkaId);
        lbLoadingPlace.Text = "4 Místo převzetí zásilky / Place of taking over the goods";
        fldLoadingPlace.Text = ReportNakladniList.GetAddress(db, nl.NakladkaId);

        // CreateRow makes one cell per text, so this header row sets five columns that each item
        // row fills in the same order.
        tableItems.Controls.Add(ReportNakladniList.CreateRow(
            "7 Počet kusů / Number of packages", "8 Způsob balení / Method of packing", "9 Označení zboží / Nature of the goods",
            "11 Hmotnost brutto kg / Gross weight kg", "12 Objem m3 / Volume m3"));
        foreach (var item in items)
        {
            // When Matter is null, the UN number and both Matter parts drop out; the Length check
            // keeps an empty Un from printing a bare "UN ".
            var nlItem = item.NlItems;
            // For example "UN 1203 BENZIN, 3, II"; missing parts are left out.
            var goods = Common.JoinAndRemoveEmptyEntries(", ",
                Common.JoinAndRemoveEmptyEntries(" ", item.Matter?.Un is { Length: > 0 } un ? "UN " + un : null, nlItem.Nazev),
                item.Matter?.P3a, item.Matter?.P4);
            // A null count, gross weight or volume becomes an empty cell, since CreateRow turns
            // null into an empty text.
            tableItems.Controls.Add(ReportNakladniList.CreateRow(
                nlItem.PocetKs?.ToString(), nlItem.DruhObalu, goods, nlItem.Brutto?.ToString(), nlItem.Objem?.ToString()));
        }

        lbCarrier.Text = "16 Dopravce / Carrier";
        fldCarrier.Text = ReportNakladniList.GetAddress(db, nl.Dopravce1Id);
        lbSuccessiveCarrier.Text = "17 Následní dopravci / Successive carriers";
        // A note without a second transporter has a null Dopravce2Id, which matches no address, so
        // GetAddress leaves this field empty.
        fldSuccessiveCarrier.Text = ReportNakladniList.GetAddress(db, nl.Dopravce2Id);
        lbLicplate.Text = "25 Registrační značka / Registration No.";
        // Car, trailer and pole trailer of both transporters; empty plates are left out.
        fldLicplate.Text = Common.JoinAndRemoveEmptyEntries(" / ", nl.D1SpzTv, nl.D1SpzN, nl.D1SpzP, nl.D2SpzTv, nl.D2SpzN, nl.D2SpzP);

        ReportUtils.ApplyDemoWatermarkIfApplicable(this);
        ReportUtils.SetupExportFileName(this, $"{Gen.nlDoklady_transportDocument} {nl.Id}");
    }

    private void InitializeComponent()
    {
        var initializer = new ReportInitializer(this, "Logic.Prints.ReportCmr.repx");

        Detail = initializer.GetControl<DetailBand>("Detail");
        lbTitle = initializer.GetControl<XRLabel>("lbTitle");
        lbSender = initializer.GetControl<XRLabel>("lbSender");
        fldSender = initializer.GetControl<XRLabel>("fldSender");
        lbRecipient = initializer.GetControl<XRLabel>("lbRecipient");
        fldRecipient = initializer.GetControl<XRLabel>("fldRecipient");
        lbUnloadingPlace = initializer.GetControl<XRLabel>("lbUnloadingPlace");
        fldUnloadingPlace = initializer.GetControl<XRLabel>("fldUnloadingPlace");
        lbLoadingPlace = initializer.GetControl<XRLabel>("lbLoadingPlace");
        fldLoadingPlace = initializer.GetControl<XRLabel>("fldLoadingPlace");
        tableItems = initializer.GetControl<XRTable>("tableItems");
        lbCarrier = initializer.GetControl<XRLabel>("lbCarrier");
        fldCarrier = initializer.GetControl<XRLabel>("fldCarrier");
        lbSuccessiveCarrier = initializer.GetControl<XRLabel>("lbSuccessiveCarrier");
        fldSuccessiveCarrier = initializer.GetControl<XRLabel>("fldSuccessiveCarrier");
        lbLicplate = initializer.GetControl<XRLabel>("lbLicplate");
        fldLicplate = initializer.GetControl<XRLabel>("fldLicplate");
    }
}
