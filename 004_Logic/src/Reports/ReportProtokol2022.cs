/*
 * Builds a control protocol print from a protocol row and a dictionary of form values. The
 * constructor binds the controls of the layout named by the caller. It fills the header from Prot,
 * with captions read from the Gen resources in the culture of the chosen language. FillValues then
 * adds a row per form field to panelValues and hands the panel to ReportProtokolUtils to put in
 * the values. The protected constructor lets ReportProtokol2012 swap only the layout, and the
 * title doubles as the export file name.
 */
using System.Collections.Generic;
using System.Globalization;
using Data.Models;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Logic.HelperModels;
using Logic.Localization;

namespace Logic.Reports;

/// <summary>
/// Control protocol on the 2022 form, also used for the PCR1 and SOD1 versions and any unknown
/// version. The header comes from the protocol row; the form values are printed by their Tags.
/// </summary>
public class ReportProtokol2022 : XtraReport
{
    /// <summary>
    /// Bound by name in InitializeComponent from whichever layout the constructor was given, so
    /// every layout passed in needs controls with these names.
    /// </summary>
    private DetailBand Detail;
    private XRLabel lbTitle;
    private XRLabel lbPlace;
    private XRLabel fldPlace;
    private XRLabel lbLicplate;
    private XRLabel fldLicplate;
    private XRLabel lbDate;
    private XRLabel fldDate;
    private XRPanel panelValues;

    /// <summary>
    /// Uses the 2022 layout; everything else is done by the shared constructor.
    /// </summary>
    public ReportProtokol2022(Prot prot, Dictionary<string, string> data, LanguageCode lang)
        : this(prot, data, lang, "Logic.Prints.ReportProtokol2022.repx")
    {
    }

    /// <summary>
    /// Protected so a subclass can pass its own embedded layout and reuse every fill step.
    /// </summary>
    protected ReportProtokol2022(Prot prot, Dictionary<string, string> data, LanguageCode lang, string layoutName)
    {
        // Must run first: the fill steps below write to the controls created here.
        InitializeComponent(layoutName);

        // Every Gen lookup below uses this culture rather than the thread's UI culture, so the
        // print follows lang.
        var culture = TextLocalizer.GetCultureByLang(lang);
        // The checkProtocol caption, a space and the protocol Id: Id 42 gives the caption followed
        // by " 42". This text also names the export file.
        var title = $"{Gen.ResourceManager.GetString(nameof(Gen.protokol_checkProtocol), culture)} {prot.Id}";
        lbTitle.Text = title;
        lbPlace.Text = Gen.ResourceManager.GetString(nameof(Gen.protokoly_place), culture);
        fldPlace.Text = prot.Place;
        lbLicplate.Text = Gen.ResourceManager.GetString(nameof(Gen.protokoly_licplate), culture);
        fldLicplate.Text = prot.Licplate;
        lbDate.Text = Gen.ResourceManager.GetString(nameof(Gen.protokoly_date), culture);
        // The fixed format prints a two-digit day and month and a four-digit year separated by
        // dots, whatever the culture; a null Date leaves Text null.
        fldDate.Text = prot.Date?.ToString("dd.MM.yyyy");

        // Runs after InitializeComponent has bound panelValues, which it fills.
        FillValues(data, lang, culture);

        ReportUtils.ApplyDemoWatermarkIfApplicable(this);
        ReportUtils.SetupExportFileName(this, title);
    }

    /// <summary>
    /// The fields of the protocol form in the order the views show them: the Tag of the form's
    /// control ("checkbox_" before a check box's) and the Gen name of its caption; a null Tag is a
    /// heading. The 2012 and 2022 views carry the same fields.
    /// </summary>
    private static readonly (string? Tag, string Caption)[] Fields =
    {
        (null, nameof(Gen.protokol_groupCarrier)),
        ("tbCas", nameof(Gen.protokol_time)),
        ("tbSpzPrives", nameof(Gen.protokol_trailerLicplate)),
        ("tbDopravce", nameof(Gen.protokol_carrier)),
        ("tbRidic", nameof(Gen.protokol_driver)),
        (null, nameof(Gen.protokol_groupConsignment)),
        ("tbOdesilatel", nameof(Gen.protokol_sender)),
        ("tbPrijemce", nameof(Gen.protokol_recipient)),
        ("tbVeci", nameof(Gen.protokol_goods)),
        ("checkbox_cbNadLimit", nameof(Gen.protokol_overLimit)),
        ("checkbox_cbKusy", nameof(Gen.protokol_packages)),
        ("checkbox_cbVolne", nameof(Gen.protokol_bulk)),
        ("checkbox_cbCisterna", nameof(Gen.protokol_tank)),
        (null, nameof(Gen.protokol_groupItems)),
        ("checkbox_cbDoklad", nameof(Gen.protokol_itemDocument)),
        ("checkbox_cbDokladZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbPokyny", nameof(Gen.protokol_itemInstructions)),
        ("checkbox_cbPokynyZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbDohoda", nameof(Gen.protokol_itemAgreement)),
        ("checkbox_cbDohodaZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbSchvaleni", nameof(Gen.protokol_itemApproval)),
        ("checkbox_cbSchvaleniZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbSkoleni", nameof(Gen.protokol_itemTraining)),
        ("checkbox_cbSkoleniZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbVeciPripustne", nameof(Gen.protokol_itemGoodsAllowed)),
        ("checkbox_cbVeciPripustneZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbVozidloPripustne", nameof(Gen.protokol_itemVehicleAllowed)),
        ("checkbox_cbVozidloPripustneZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbZpusobPrepravy", nameof(Gen.protokol_itemCarriageMode)),
        ("checkbox_cbZpusobPrepravyZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbSpolecnaNakladka", nameof(Gen.protokol_itemMixedLoading)),
        ("checkbox_cbSpolecnaNakladkaZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbUpevneni", nameof(Gen.protokol_itemLoading)),
        ("checkbox_cbUpevneniZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbUnik", nameof(Gen.protokol_itemLeakage)),
        ("checkbox_cbUnikZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbZnaceniObalu", nameof(Gen.protokol_itemPackagingMarks)),
        ("checkbox_cbZnaceniObaluZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbZnackyKusu", nameof(Gen.protokol_itemPackageLabels)),
        ("checkbox_cbZnackyKusuZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbVelkeZnacky", nameof(Gen.protokol_itemPlacards)),
        ("checkbox_cbVelkeZnackyZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbTabulky", nameof(Gen.protokol_itemOrangePlates)),
        ("checkbox_cbTabulkyZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbVybava", nameof(Gen.protokol_itemEquipment)),
        ("checkbox_cbVybavaZ", nameof(Gen.protokol_infringement)),
        ("checkbox_cbHasicky", nameof(Gen.protokol_itemExtinguishers)),
        ("checkbox_cbHasickyZ", nameof(Gen.protokol_infringement)),
        (null, nameof(Gen.protokol_groupInfringements)),
        ("tbZavady", nameof(Gen.protokol_infringements)),
        ("checkbox_cbKategorieI", nameof(Gen.protokol_riskCategoryI)),
        ("checkbox_cbKategorieII", nameof(Gen.protokol_riskCategoryII)),
        ("checkbox_cbKategorieIII", nameof(Gen.protokol_riskCategoryIII)),
        ("tbOpatreni", nameof(Gen.protokol_measures)),
        ("tbVyjadreni", nameof(Gen.protokol_driverStatement)),
        (null, nameof(Gen.protokol_groupAuthority)),
        ("tbOrgan", nameof(Gen.protokol_checkOrgan)),
        ("tbKontrolor", nameof(Gen.protokol_inspector)),
    };

    /// <summary>
    /// Each field gets a row with its caption and a label carrying the form's Tag, which
    /// FillAutoFields fills with the value (a check box's mark before its caption).
    /// </summary>
    private void FillValues(Dictionary<string, string> data, LanguageCode lang, CultureInfo culture)
    {
        // Rows are added in the order of Fields, so that array sets the printed order.
        foreach (var (tag, caption) in Fields)
        {
            // Each field gets its own panel as a row, holding its caption label and, unless it is
            // a heading, a label for the value.
            var row = new XRPanel();
            // Every infringement box shares the protokol_infringement caption, so its meaning
            // comes from the item row just above it.
            var captionLabel = new XRLabel { Text = Gen.ResourceManager.GetString(caption, culture) };
            // A heading has no Tag and gets no value label, so nothing is filled into it; a check
            // box puts its mark label before the caption, and a text field puts its value label
            // after it.
            if (tag == null)
                row.Controls.Add(captionLabel);
            else if (tag.StartsWith("checkbox_"))
                row.Controls.AddRange(new XRControl[] { new XRLabel { Tag = tag }, captionLabel });
            else
                row.Controls.AddRange(new XRControl[] { captionLabel, new XRLabel { Tag = tag } });
            panelValues.Controls.Add(row);
        }

        // Called once the loop has added every row, so every Tagged label is already in the panel;
        // lang and data are passed along with it.
        new ReportProtokolUtils(lang, data).FillAutoFields(panelValues);
    }

    /// <summary>
    /// layoutName is the embedded resource that ReportInitializer loads the layout from, such as
    /// "Logic.Prints.ReportProtokol2022.repx".
    /// </summary>
    private void InitializeComponent(string layoutName)
    {
        var initializer = new ReportInitializer(this, layoutName);

        Detail = initializer.GetControl<DetailBand>("Detail");
        lbTitle = initializer.GetControl<XRLabel>("lbTitle");
        lbPlace = initializer.GetControl<XRLabel>("lbPlace");
        fldPlace = initializer.GetControl<XRLabel>("fldPlace");
        lbLicplate = initializer.GetControl<XRLabel>("lbLicplate");
        fldLicplate = initializer.GetControl<XRLabel>("fldLicplate");
        lbDate = initializer.GetControl<XRLabel>("lbDate");
        fldDate = initializer.GetControl<XRLabel>("fldDate");
        panelValues = initializer.GetControl<XRPanel>("panelValues");
    }
}
