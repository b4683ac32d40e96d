/*
 * Builds the consignment note print in the chosen language. After InitializeComponent binds the
 * layout controls, the constructor fills the header labels, a vehicles table and an items table.
 * It gets captions through Localize and addresses through GetAddress, using one database context.
 * GetAddress and CreateRow are internal static, so ReportCmr builds its rows and addresses the
 * same way.
 */
using System.Linq;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Localization;
using Common = Logic.Helpers.Common;

namespace Logic.Reports;

/// <summary>
/// Consignment note: the parties and vehicles of the note, then one table row per item. Captions
/// come from the "way-bill-new" words the note's screen uses, in the chosen language.
/// </summary>
public class ReportNakladniList : XtraReport
{
    /// <summary>
    /// Page key for every caption lookup in Localize; item entries are looked up under "way-bill"
    /// instead.
    /// </summary>
    private const string _page = "way-bill-new";

    private readonly LanguageCode _lang;

    private DetailBand Detail;
    private XRLabel lbTitle;
    private XRLabel lbNumber;
    private XRLabel fldNumber;
    private XRLabel lbSender;
    private XRLabel fldSender;
    private XRLabel lbRecipient;
    private XRLabel fldRecipient;
    private XRLabel lbLoadingPlace;
    private XRLabel fldLoadingPlace;
    private XRLabel lbUnloadingPlace;
    private XRLabel fldUnloadingPlace;
    private XRLabel lbTransporter1;
    private XRLabel fldTransporter1;
    private XRLabel lbTransporter2;
    private XRLabel fldTransporter2;
    private XRTable tableVehicles;
    private XRTable tableItems;

    public ReportNakladniList(Nl nl, DarkObservableCollection<NlItemsWithMatterDto> items, LanguageCode lang)
    {
        // Must run first: the fill steps below write to the controls created here.
        InitializeComponent();
        // Set before the first Localize call, which reads it; if this line moved lower, the
        // captions above it would use the enum's default value.
        _lang = lang;
        using var db = DbHelper.GetContext();

        lbTitle.Text = Localize(db, "STitle");
        lbNumber.Text = Localize(db, "SWayBillNr");
        fldNumber.Text = nl.Cislo;
        lbSender.Text = Localize(db, "SSender");
        fldSender.Text = GetAddress(db, nl.OdesilatelId);
        lbRecipient.Text = Localize(db, "SRecipient");
        fldRecipient.Text = GetAddress(db, nl.PrijemceId);
        lbLoadingPlace.Text = Localize(db, "SLoadingPlace");
        fldLoadingPlace.Text = GetAddress(db, nl.NakladkaId);
        lbUnloadingPlace.Text = Localize(db, "SUnloadingPlace");
        fldUnloadingPlace.Text = GetAddress(db, nl.VykladkaId);
        lbTransporter1.Text = Localize(db, "STransporter1");
        fldTransporter1.Text = GetAddress(db, nl.Dopravce1Id);
        lbTransporter2.Text = Localize(db, "STransporter2");
        fldTransporter2.Text = GetAddress(db, nl.Dopravce2Id);

        // Columns are car, trailer and pole trailer; one licence plate row and one weight row per
        // transporter.
        var licplate = Localize(db, "SLicplate");
        var weight = Localize(db, "SWeight");
        tableVehicles.Controls.Add(CreateRow("", Localize(db, "SCar"), Localize(db, "STrailer"), Localize(db, "SPoleTrailer")));
        // Reuses the caption already set on lbTransporter1, so these rows must stay after it; with
        // captions "Transporter 1" and "licence plate" the cell reads "Transporter 1 licence
        // plate".
        tableVehicles.Controls.Add(CreateRow($"{lbTransporter1.Text} {licplate}", nl.D1SpzTv, nl.D1SpzN, nl.D1SpzP));
        // Null weights become empty cells, as CreateRow turns null into an empty text.
        tableVehicles.Controls.Add(CreateRow($"{lbTransporter1.Text} {weight}", nl.D1HmotnostV?.ToString(), nl.D1HmotnostN?.ToString(), nl.D1HmotnostP?.ToString()));
        tableVehicles.Controls.Add(CreateRow($"{lbTransporter2.Text} {licplate}", nl.D2SpzTv, nl.D2SpzN, nl.D2SpzP));
        tableVehicles.Controls.Add(CreateRow($"{lbTransporter2.Text} {weight}", nl.D2HmotnostV?.ToString(), nl.D2HmotnostN?.ToString(), nl.D2HmotnostP?.ToString()));

        // Nine captions fix the nine columns each item row fills; "UN" is printed as is in every
        // language.
        tableItems.Controls.Add(CreateRow(
            Localize(db, "SItem"), "UN", Localize(db, "SName"), Localize(db, "SClass"), Localize(db, "SCaseClass"),
            Localize(db, "SCase"), Localize(db, "SCount"), Localize(db, "SWeight"), Localize(db, "SZapisy")));
        // Numbers rows from 1 in the order of items: the post-increment gives 1 to the first item
        // and 2 to the next.
        var position = 1;
        foreach (var item in items)
        {
            var nlItem = item.NlItems;
            // An entry is stored as its word code and printed in the language picked for it.
            var entry = string.IsNullOrEmpty(nlItem.Text) ? "" : DbHelper.GetWord(db, nlItem.Text, "way-bill", nlItem.TextLang ?? _lang.ToString());
            tableItems.Controls.Add(CreateRow(
                position++.ToString(), item.Matter?.Un, nlItem.Nazev, item.Matter?.P3a, item.Matter?.P4,
                nlItem.DruhObalu, nlItem.PocetKs?.ToString(), nlItem.Hmotnost?.ToString(), entry));
        }

        ReportUtils.ApplyDemoWatermarkIfApplicable(this);
        ReportUtils.SetupExportFileName(this, $"{Gen.nlDoklady_transportDocument} {nl.Id}");
    }

    private string Localize(PellatoContext db, string name)
    {
        // The language key is the LanguageCode name as ToString gives it.
        return DbHelper.GetWord(db, name, _page, _lang.ToString());
    }

    /// <summary>
    /// Name, street, and post code with city of the address; empty when the id is null or unknown.
    /// </summary>
    internal static string GetAddress(PellatoContext db, int? id)
    {
        // Only the first matching row is used; for example, Nazev "Firma", an empty Ulice, Psc
        // "11000" and Mesto "Praha" give "Firma, 11000 Praha".
        var address = db.NlAdresy.FirstOrDefault(a => a.Id == id);
        if (address == null) return "";
        return Common.JoinAndRemoveEmptyEntries(", ", address.Nazev, address.Ulice, Common.JoinAndRemoveEmptyEntries(" ", address.Psc, address.Mesto));
    }

    internal static XRTableRow CreateRow(params string?[] texts)
    {
        var row = new XRTableRow();
        // The number of texts decides the number of cells, so callers keep header and data rows
        // the same length; a null text becomes an empty one.
        row.Controls.AddRange(texts.Select(text => (XRControl)new XRTableCell { Text = text ?? "" }).ToArray());
        return row;
    }

    private void InitializeComponent()
    {
        var initializer = new ReportInitializer(this, "Logic.Prints.ReportNakladniList.repx");

        Detail = initializer.GetControl<DetailBand>("Detail");
        lbTitle = initializer.GetControl<XRLabel>("lbTitle");
        lbNumber = initializer.GetControl<XRLabel>("lbNumber");
        fldNumber = initializer.GetControl<XRLabel>("fldNumber");
        lbSender = initializer.GetControl<XRLabel>("lbSender");
        fldSender = initializer.GetControl<XRLabel>("fldSender");
        lbRecipient = initializer.GetControl<XRLabel>("lbRecipient");
        fldRecipient = initializer.GetControl<XRLabel>("fldRecipient");
        lbLoadingPlace = initializer.GetControl<XRLabel>("lbLoadingPlace");
        fldLoadingPlace = initializer.GetControl<XRLabel>("fldLoadingPlace");
        lbUnloadingPlace = initializer.GetControl<XRLabel>("lbUnloadingPlace");
        fldUnloadingPlace = initializer.GetControl<XRLabel>("fldUnloadingPlace");
        lbTransporter1 = initializer.GetControl<XRLabel>("lbTransporter1");
        fldTransporter1 = initializer.GetControl<XRLabel>("fldTransporter1");
        lbTransporter2 = initializer.GetControl<XRLabel>("lbTransporter2");
        fldTransporter2 = initializer.GetControl<XRLabel>("fldTransporter2");
        tableVehicles = initializer.GetControl<XRTable>("tableVehicles");
        tableItems = initializer.GetControl<XRTable>("tableItems");
    }
}
