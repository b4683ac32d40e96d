/*
 * Builds a printable checklist report from one Chl record, its list of ChlItems and a language
 * code. The constructor first binds every control field from the layout in InitializeComponent. It
 * then opens a database context that FillFields and FillItems share for localized word lookups
 * while they copy header values, the substance summary and checkbox states into the controls.
 * NastavJazyk then walks the whole control tree and replaces the text of each control whose Tag is
 * a word key with the translated word. Because translation runs last, a data field whose Tag also
 * matched the pattern would lose the value filled in before it.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.SharedConverters;
using Common = Logic.Helpers.Common;

namespace Logic.Reports;

/// <summary>
/// Report whose layout is loaded by ReportInitializer from the named .repx; the private fields
/// below are only handles to controls in that layout.
/// </summary>
public class ReportKontrolniList : XtraReport
{
    /// <summary>
    /// Source record for every header field and checkbox; set once in the constructor and only read
    /// afterwards.
    /// </summary>
    private readonly Chl _chl;
    /// <summary>
    /// Passed as its string form to every word lookup, so it picks the translation set for titles,
    /// labels and the item summary.
    /// </summary>
    private readonly LanguageCode _lang;
    /// <summary>
    /// Enumerated twice in FillItems, once to build the text and once to sum amounts, so a lazy
    /// sequence runs twice.
    /// </summary>
    private readonly IEnumerable<ChlItems> _items;

    /// <summary>
    /// Each field's name matches the name passed to GetControl in InitializeComponent, so renaming
    /// a control in the layout means renaming the lookup string too.
    /// </summary>
    private DetailBand Detail;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private PageHeaderBand PageHeader;
    private XRLine line1;
    private XRLabel xrLabel1;
    private XRLabel lbPlace;
    private XRLabel fldPlace;
    private XRLabel fldDate;
    private XRLabel lbDate;
    private XRLabel xrLabel4;
    private XRLabel xrLabel9;
    private XRLabel lbTime;
    private XRLabel fldTime;
    private XRLabel fldLicplate;
    private XRLabel lbRegPlace;
    private XRLabel xrLabel5;
    private XRLabel xrLabel12;
    private XRLabel lbRegPr;
    private XRLabel fldLicplate2;
    private XRLabel fldCarrier;
    private XRLabel lbCarrier;
    private XRLabel xrLabel11;
    private XRLabel lbCarrierPlace;
    private XRLabel fldCarrierPlace;
    private XRLabel fldDriverAndAssistant;
    private XRLabel lbDriverAndAssistant;
    private XRLabel xrLabel20;
    private XRLabel xrLabel23;
    private XRLabel lbSender;
    private XRLabel fldSender;
    private XRLabel xrLabel21;
    private XRLabel fldSenderPlace;
    private XRLabel lbSenderPlace;
    private XRLabel lbLoad;
    private XRLabel fldLoad;
    private XRLabel xrLabel29;
    private XRLabel fldRecipient;
    private XRLabel lbRecipient;
    private XRLabel xrLabel26;
    private XRLabel fldUnload;
    private XRLabel lbUnload;
    private XRLabel lbRecipientPlace;
    private XRLabel fldRecipientPlace;
    private XRLabel xrLabel33;
    private XRLabel lbMatterCount;
    private XRLabel fldMatterCount;
    private XRLabel lbUnderLimit;
    private XRLabel xrLabel34;
    private XRCheckBox cbYes;
    private XRCheckBox cbNo;
    private XRCheckBox cbTank;
    private XRCheckBox cbFree;
    private XRLabel xrLabel36;
    private XRLabel lbTransportType;
    private XRCheckBox cbKus;
    private XRLabel lbPapers;
    private XRLabel lbPoint13;
    private XRLabel xrLabel35;
    private XRCheckBox cbControled13;
    private XRCheckBox cbFailureYes13;
    private XRCheckBox cbFailureNo13;
    private XRCheckBox cbFailureNo14;
    private XRCheckBox cbFailureYes14;
    private XRCheckBox cbControled14;
    private XRLabel xrLabel39;
    private XRLabel lbPoint14;
    private XRLabel lbPoint15;
    private XRLabel xrLabel37;
    private XRCheckBox cbControled15;
    private XRCheckBox cbFailureYes15;
    private XRCheckBox cbFailureNo15;
    private XRCheckBox cbFailureNo16;
    private XRCheckBox cbFailureYes16;
    private XRCheckBox cbControled16;
    private XRLabel xrLabel40;
    private XRLabel lbPoint16;
    private XRCheckBox cbFailureNo17;
    private XRCheckBox cbFailureYes17;
    private XRCheckBox cbControled17;
    private XRLabel xrLabel42;
    private XRLabel lbPoint17;
    private XRLabel lbPoint22;
    private XRLabel xrLabel50;
    private XRCheckBox cbControled22;
    private XRCheckBox cbFailureYes22;
    private XRCheckBox cbFailureNo22;
    private XRLabel lbPoint21;
    private XRLabel xrLabel48;
    private XRCheckBox cbControled21;
    private XRCheckBox cbFailureYes21;
    private XRCheckBox cbFailureNo21;
    private XRCheckBox cbFailureNo20;
    private XRCheckBox cbFailureYes20;
    private XRCheckBox cbControled20;
    private XRLabel xrLabel47;
    private XRLabel lbPoint20;
    private XRLabel lbPoint19;
    private XRLabel xrLabel44;
    private XRCheckBox cbControled19;
    private XRCheckBox cbFailureYes19;
    private XRCheckBox cbFailureNo19;
    private XRCheckBox cbFailureNo18;
    private XRCheckBox cbFailureYes18;
    private XRCheckBox cbControled18;
    private XRLabel xrLabel43;
    private XRLabel lbPoint18;
    private XRLabel lbTransport;
    private XRLabel lbPoint23;
    private XRLabel xrLabel54;
    private XRCheckBox cbControled23;
    private XRCheckBox cbFailureYes23;
    private XRCheckBox cbFailureNo23;
    private XRCheckBox cbFailureNo24;
    private XRCheckBox cbFailureYes24;
    private XRCheckBox cbControled24;
    private XRLabel xrLabel53;
    private XRLabel lbPoint24;
    private XRLabel lbPoint25;
    private XRLabel xrLabel49;
    private XRCheckBox cbControled25;
    private XRCheckBox cbFailureYes25;
    private XRCheckBox cbFailureNo25;
    private XRCheckBox cbFailureNo26;
    private XRCheckBox cbFailureYes26;
    private XRCheckBox cbControled26;
    private XRLabel xrLabel46;
    private XRLabel lbPoint26;
    private XRCheckBox cbFailureNo27;
    private XRCheckBox cbFailureYes27;
    private XRCheckBox cbControled27;
    private XRLabel xrLabel41;
    private XRLabel lbPoint27;
    private XRLabel lbCarEquip;
    private XRLabel lbPoint28;
    private XRLabel xrLabel59;
    private XRCheckBox cbControled28;
    private XRCheckBox cbFailureYes28;
    private XRCheckBox cbFailureNo28;
    private XRCheckBox cbFailureNo29;
    private XRCheckBox cbFailureYes29;
    private XRCheckBox cbControled29;
    private XRLabel xrLabel58;
    private XRLabel lbPoint29;
    private XRLabel lbPoint30;
    private XRLabel xrLabel55;
    private XRCheckBox cbControled30;
    private XRCheckBox cbFailureYes30;
    private XRCheckBox cbFailureNo30;
    private XRCheckBox cbFailureNo31;
    private XRCheckBox cbFailureYes31;
    private XRCheckBox cbControled31;
    private XRLabel xrLabel52;
    private XRLabel lbPoint31;
    private XRCheckBox cbKat3;
    private XRCheckBox cbKat2;
    private XRCheckBox cbKat1;
    private XRLabel xrLabel45;
    private XRLabel lbPoint39;
    private XRLabel lbPoint40;
    private XRLabel xrLabel38;
    private XRLabel fldItem40;
    private XRLabel fldProtAtt;
    private XRLabel lbNote;
    private XRLabel fldDriverSay;
    private XRLabel xrLabel57;
    private XRLabel lbDriverSays;
    private XRLabel lbPoint41;
    private XRLabel fldItem41;
    private XRLabel lbDriverSign;
    private XRLabel lbCarrierSign;
    private XRTable xrTable1;
    private XRTableRow xrTableRow1;
    private XRTableCell lbPozn1;
    private XRTableCell lbPozn2;
    private XRTableCell lbPozn3;
    private XRLabel lbTitlePrint;
    private XRPageInfo xrPageInfo1;

    public ReportKontrolniList(Chl chl, IEnumerable<ChlItems> items, LanguageCode lang)
    {
        InitializeComponent();
        _chl = chl;
        _lang = lang;
        _items = items;
        // The context lives until the constructor returns, so FillFields and FillItems share it;
        // NastavJazyk does not use it and opens its own.
        using var db = DbHelper.GetContext();

        // Fill steps run only after InitializeComponent, because before it every control field is
        // still null.
        FillFields(db);
        FillItems(db);
        FillCheckboxes();
        // Runs after the fill steps and overwrites the text of tagged controls, so static captions
        // come out in the chosen language.
        NastavJazyk(this);
        ReportUtils.ApplyDemoWatermarkIfApplicable(this);
    }

    private void FillFields(PellatoContext db)
    {
        // The title is a templated word filled with the formatted checklist number, and the same
        // string becomes the export file name.
        var name = DbHelper.GetTemplatedWord(db, "STitlePrint", "checklist", _lang.ToString(), ChecklistNumberDisplay.Convert(_chl.Id));
        lbTitlePrint.Text = name;
        ReportUtils.SetupExportFileName(this, name);

        fldPlace.Text = _chl.Place;
        // A null Date makes both the date and time texts null, leaving those labels empty;
        // otherwise one value is shown twice, e.g. 05.03.2024 and 14:30.
        fldDate.Text = _chl.Date?.ToString("dd.MM.yyyy");
        fldTime.Text = _chl.Date?.ToString("HH:mm");
        fldCarrier.Text = _chl.TraName;
        fldCarrierPlace.Text = _chl.TraAdd;
        fldLicplate.Text = _chl.Licplate;
        fldLicplate2.Text = _chl.Licplate2;
        fldDriverAndAssistant.Text = Common.JoinAndRemoveEmptyEntries(" / ", _chl.TraDri, _chl.TraDri2);
        fldSender.Text = _chl.SenName;
        fldSenderPlace.Text = _chl.SenAdd;
        fldLoad.Text = _chl.Load;
        fldRecipient.Text = _chl.RecName;
        fldRecipientPlace.Text = _chl.RecAdd;
        fldUnload.Text = _chl.Unload;
        fldDriverSay.Text = _chl.DriverSay;
        fldItem40.Text = _chl.Item40;
        fldItem41.Text = _chl.Item41;
        // If ProtAtt is null, C# concatenation treats it as empty, so the label shows the
        // localized prefix followed by a trailing space.
        fldProtAtt.Text = DbHelper.GetWord(db, "SProtAttachment", "checklist", _lang.ToString()) + " " + _chl.ProtAtt;
    }

    private void FillItems(PellatoContext db)
    {
        // Both words are looked up once, before the lambda, rather than once per item.
        string amountNotFound = DbHelper.GetWord(db, "SFindOutNo", "checklist", _lang.ToString());
        string sumLabel = DbHelper.GetWord(db, "SSum", "checklist", _lang.ToString());

        // Builds one item's text, e.g. Un "1234", P4 "II", Pocet 20, Unit "kg" gives "UN 1234 II
        // (20 kg)"; with PocetN true the brackets hold the not-found word instead of the amount,
        // and an empty P4 is skipped.
        Func<ChlItems, string> itemTextGenerator = item =>
        {
            string text = "UN " + item.Un;
            if (!string.IsNullOrEmpty(item.P4)) text += " " + item.P4;

            if (item.PocetN)
                text += " (" + amountNotFound + ")";
            else
                text += $" ({item.Pocet} {item.Unit})";
            return text;
        };

        // Items are joined with ", " in the order the sequence yields them.
        var itemsText = string.Join(", ", _items.Select(item => itemTextGenerator(item)));
        // The total adds Pocet for every item, including those flagged PocetN whose amount is not
        // shown; e.g. amounts 20 and 5 give "<sum word> 25 [UN …, UN …]", and no items give 0 with
        // empty brackets.
        var numOfMatters = _items.Sum(item => item.Pocet);
        fldMatterCount.Text = $"{sumLabel} {numOfMatters} [{itemsText}]";
    }

    private void FillCheckboxes()
    {
        // The yes/no pair is set only for transport type "K"; for any other type both boxes keep
        // the state stored in the layout.
        if (_chl.TranType == "K")
        {
            // Comparing with true means a null Under checks cbNo, not cbYes.
            cbYes.Checked = _chl.Under == true;
            cbNo.Checked = _chl.Under != true;
        }
        // At most one of the three type boxes is checked: "K", "F" and "T" each select one, and
        // any other value, including null, leaves all three unchecked.
        cbKus.Checked = _chl.TranType == "K";
        cbFree.Checked = _chl.TranType == "F";
        cbTank.Checked = _chl.TranType == "T";
        // Each item from 13 to 31 uses the same code mapping: 1 checks only Controled, 3 checks
        // Controled and FailureYes, 4 checks only FailureNo, and any other value leaves all three
        // unchecked.
        this.cbControled13.Checked = _chl.Item13 == 1 || _chl.Item13 == 3;
        this.cbFailureYes13.Checked = _chl.Item13 == 3;
        this.cbFailureNo13.Checked = _chl.Item13 == 4;
        this.cbControled14.Checked = _chl.Item14 == 1 || _chl.Item14 == 3;
        this.cbFailureYes14.Checked = _chl.Item14 == 3;
        this.cbFailureNo14.Checked = _chl.Item14 == 4;
        this.cbControled15.Checked = _chl.Item15 == 1 || _chl.Item15 == 3;
        this.cbFailureYes15.Checked = _chl.Item15 == 3;
        this.cbFailureNo15.Checked = _chl.Item15 == 4;
        this.cbControled16.Checked = _chl.Item16 == 1 || _chl.Item16 == 3;
        this.cbFailureYes16.Checked = _chl.Item16 == 3;
        this.cbFailureNo16.Checked = _chl.Item16 == 4;
        this.cbControled17.Checked = _chl.Item17 == 1 || _chl.Item17 == 3;
        this.cbFailureYes17.Checked = _chl.Item17 == 3;
        this.cbFailureNo17.Checked = _chl.Item17 == 4;
        this.cbControled18.Checked = _chl.Item18 == 1 || _chl.Item18 == 3;
        this.cbFailureYes18.Checked = _chl.Item18 == 3;
        this.cbFailureNo18.Checked = _chl.Item18 == 4;
        this.cbControled19.Checked = _chl.Item19 == 1 || _chl.Item19 == 3;
        this.cbFailureYes19.Checked = _chl.Item19 == 3;
        this.cbFailureNo19.Checked = _chl.Item19 == 4;
        this.cbControled20.Checked = _chl.Item20 == 1 || _chl.Item20 == 3;
        this.cbFailureYes20.Checked = _chl.Item20 == 3;
        this.cbFailureNo20.Checked = _chl.Item20 == 4;
        this.cbControled21.Checked = _chl.Item21 == 1 || _chl.Item21 == 3;
        this.cbFailureYes21.Checked = _chl.Item21 == 3;
        this.cbFailureNo21.Checked = _chl.Item21 == 4;
        this.cbControled22.Checked = _chl.Item22 == 1 || _chl.Item22 == 3;
        this.cbFailureYes22.Checked = _chl.Item22 == 3;
        this.cbFailureNo22.Checked = _chl.Item22 == 4;
        this.cbControled23.Checked = _chl.Item23 == 1 || _chl.Item23 == 3;
        this.cbFailureYes23.Checked = _chl.Item23 == 3;
        this.cbFailureNo23.Checked = _chl.Item23 == 4;
        this.cbControled24.Checked = _chl.Item24 == 1 || _chl.Item24 == 3;
        this.cbFailureYes24.Checked = _chl.Item24 == 3;
        this.cbFailureNo24.Checked = _chl.Item24 == 4;
        this.cbControled25.Checked = _chl.Item25 == 1 || _chl.Item25 == 3;
        this.cbFailureYes25.Checked = _chl.Item25 == 3;
        this.cbFailureNo25.Checked = _chl.Item25 == 4;
        this.cbControled26.Checked = _chl.Item26 == 1 || _chl.Item26 == 3;
        this.cbFailureYes26.Checked = _chl.Item26 == 3;
        this.cbFailureNo26.Checked = _chl.Item26 == 4;
        this.cbControled27.Checked = _chl.Item27 == 1 || _chl.Item27 == 3;
        this.cbFailureYes27.Checked = _chl.Item27 == 3;
        this.cbFailureNo27.Checked = _chl.Item27 == 4;
        this.cbControled28.Checked = _chl.Item28 == 1 || _chl.Item28 == 3;
        this.cbFailureYes28.Checked = _chl.Item28 == 3;
        this.cbFailureNo28.Checked = _chl.Item28 == 4;
        this.cbControled29.Checked = _chl.Item29 == 1 || _chl.Item29 == 3;
        this.cbFailureYes29.Checked = _chl.Item29 == 3;
        this.cbFailureNo29.Checked = _chl.Item29 == 4;
        this.cbControled30.Checked = _chl.Item30 == 1 || _chl.Item30 == 3;
        this.cbFailureYes30.Checked = _chl.Item30 == 3;
        this.cbFailureNo30.Checked = _chl.Item30 == 4;
        this.cbControled31.Checked = _chl.Item31 == 1 || _chl.Item31 == 3;
        this.cbFailureYes31.Checked = _chl.Item31 == 3;
        this.cbFailureNo31.Checked = _chl.Item31 == 4;
        // Item39 selects one of three category boxes by the values 1, 2 and 3; any other value
        // leaves all of them unchecked.
        this.cbKat1.Checked = _chl.Item39 == 1;
        this.cbKat2.Checked = _chl.Item39 == 2;
        this.cbKat3.Checked = _chl.Item39 == 3;
    }

    /// <summary>
    /// Recursive, depth-first walk over the child controls; each call, including every recursive
    /// one, opens its own context, which is disposed when that call returns.
    /// </summary>
    private void NastavJazyk(XRControl control)
    {
        using var db = DbHelper.GetContext();

        foreach (XRControl child in control.Controls)
        {
            // Only non-empty string tags are considered; controls with no tag or a non-string tag
            // keep their text.
            if (child.Tag is string label && !string.IsNullOrEmpty(label))
            {
                // The tag must start with S and word characters, optionally followed by whitespace
                // and one {…} group, e.g. "SPlace {x}" gives the key "SPlace"; "Place", or extra
                // text outside braces, does not match and the text stays as it is.
                var match = Regex.Match(label, @"^(?<word>S\w+)\s*({(?<variable>.*?)})?$");
                if (match.Success)
                {
                    // Only the word group is used; the braced variable part is captured but
                    // ignored here.
                    child.Text = Preloz(db, match.Groups["word"].Value);
                }
            }

            // Recursion happens whether or not the tag matched, so controls inside bands, tables,
            // rows and cells are reached as well.
            NastavJazyk(child);
        }
    }

    /// <summary>
    /// Looks up a checklist word in the report language and strips markup tags from it before it is
    /// shown as plain label text.
    /// </summary>
    private string Preloz(PellatoContext db, string name)
    {
        var word = DbHelper.GetWord(db, name, "checklist", _lang.ToString());
        // A null or empty lookup result is returned unchanged, so the control ends up with that
        // value as its text.
        if (string.IsNullOrEmpty(word)) return word;
        // Strips tag-like markup, e.g. "<b>Place</b>" becomes "Place", because the labels show
        // plain text.
        return Regex.Replace(word, @"<[\/\!]*?[^<>]*?>", "");
    }

    /// <summary>
    /// Assigns each control field by name from the loaded layout; the constructor calls it before
    /// any other step.
    /// </summary>
    private void InitializeComponent()
    {
        var initializer = new ReportInitializer(this, "Logic.Prints.ReportKontrolniList.repx");
        Detail = initializer.GetControl<DetailBand>("Detail");
        TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
        BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
        PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
        line1 = initializer.GetControl<XRLine>("line1");
        xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
        lbPlace = initializer.GetControl<XRLabel>("lbPlace");
        fldPlace = initializer.GetControl<XRLabel>("fldPlace");
        fldDate = initializer.GetControl<XRLabel>("fldDate");
        lbDate = initializer.GetControl<XRLabel>("lbDate");
        xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
        xrLabel9 = initializer.GetControl<XRLabel>("xrLabel9");
        lbTime = initializer.GetControl<XRLabel>("lbTime");
        fldTime = initializer.GetControl<XRLabel>("fldTime");
        fldLicplate = initializer.GetControl<XRLabel>("fldLicplate");
        lbRegPlace = initializer.GetControl<XRLabel>("lbRegPlace");
        xrLabel5 = initializer.GetControl<XRLabel>("xrLabel5");
        xrLabel12 = initializer.GetControl<XRLabel>("xrLabel12");
        lbRegPr = initializer.GetControl<XRLabel>("lbRegPr");
        fldLicplate2 = initializer.GetControl<XRLabel>("fldLicplate2");
        fldCarrier = initializer.GetControl<XRLabel>("fldCarrier");
        lbCarrier = initializer.GetControl<XRLabel>("lbCarrier");
        xrLabel11 = initializer.GetControl<XRLabel>("xrLabel11");
        lbCarrierPlace = initializer.GetControl<XRLabel>("lbCarrierPlace");
        fldCarrierPlace = initializer.GetControl<XRLabel>("fldCarrierPlace");
        fldDriverAndAssistant = initializer.GetControl<XRLabel>("fldDriverAndAssistant");
        lbDriverAndAssistant = initializer.GetControl<XRLabel>("lbDriverAndAssistant");
        xrLabel20 = initializer.GetControl<XRLabel>("xrLabel20");
        xrLabel23 = initializer.GetControl<XRLabel>("xrLabel23");
        lbSender = initializer.GetControl<XRLabel>("lbSender");
        fldSender = initializer.GetControl<XRLabel>("fldSender");
        xrLabel21 = initializer.GetControl<XRLabel>("xrLabel21");
        fldSenderPlace = initializer.GetControl<XRLabel>("fldSenderPlace");
        lbSenderPlace = initializer.GetControl<XRLabel>("lbSenderPlace");
        lbLoad = initializer.GetControl<XRLabel>("lbLoad");
        fldLoad = initializer.GetControl<XRLabel>("fldLoad");
        xrLabel29 = initializer.GetControl<XRLabel>("xrLabel29");
        fldRecipient = initializer.GetControl<XRLabel>("fldRecipient");
        lbRecipient = initializer.GetControl<XRLabel>("lbRecipient");
        xrLabel26 = initializer.GetControl<XRLabel>("xrLabel26");
        fldUnload = initializer.GetControl<XRLabel>("fldUnload");
        lbUnload = initializer.GetControl<XRLabel>("lbUnload");
        lbRecipientPlace = initializer.GetControl<XRLabel>("lbRecipientPlace");
        fldRecipientPlace = initializer.GetControl<XRLabel>("fldRecipientPlace");
        xrLabel33 = initializer.GetControl<XRLabel>("xrLabel33");
        lbMatterCount = initializer.GetControl<XRLabel>("lbMatterCount");
        fldMatterCount = initializer.GetControl<XRLabel>("fldMatterCount");
        lbUnderLimit = initializer.GetControl<XRLabel>("lbUnderLimit");
        xrLabel34 = initializer.GetControl<XRLabel>("xrLabel34");
        cbYes = initializer.GetControl<XRCheckBox>("cbYes");
        cbNo = initializer.GetControl<XRCheckBox>("cbNo");
        cbTank = initializer.GetControl<XRCheckBox>("cbTank");
        cbFree = initializer.GetControl<XRCheckBox>("cbFree");
        xrLabel36 = initializer.GetControl<XRLabel>("xrLabel36");
        lbTransportType = initializer.GetControl<XRLabel>("lbTransportType");
        cbKus = initializer.GetControl<XRCheckBox>("cbKus");
        lbPapers = initializer.GetControl<XRLabel>("lbPapers");
        lbPoint13 = initializer.GetControl<XRLabel>("lbPoint13");
        xrLabel35 = initializer.GetControl<XRLabel>("xrLabel35");
        cbControled13 = initializer.GetControl<XRCheckBox>("cbControled13");
        cbFailureYes13 = initializer.GetControl<XRCheckBox>("cbFailureYes13");
        cbFailureNo13 = initializer.GetControl<XRCheckBox>("cbFailureNo13");
        cbFailureNo14 = initializer.GetControl<XRCheckBox>("cbFailureNo14");
        cbFailureYes14 = initializer.GetControl<XRCheckBox>("cbFailureYes14");
        cbControled14 = initializer.GetControl<XRCheckBox>("cbControled14");
        xrLabel39 = initializer.GetControl<XRLabel>("xrLabel39");
        lbPoint14 = initializer.GetControl<XRLabel>("lbPoint14");
        lbPoint15 = initializer.GetControl<XRLabel>("lbPoint15");
        xrLabel37 = initializer.GetControl<XRLabel>("xrLabel37");
        cbControled15 = initializer.GetControl<XRCheckBox>("cbControled15");
        cbFailureYes15 = initializer.GetControl<XRCheckBox>("cbFailureYes15");
        cbFailureNo15 = initializer.GetControl<XRCheckBox>("cbFailureNo15");
        cbFailureNo16 = initializer.GetControl<XRCheckBox>("cbFailureNo16");
        cbFailureYes16 = initializer.GetControl<XRCheckBox>("cbFailureYes16");
        cbControled16 = initializer.GetControl<XRCheckBox>("cbControled16");
        xrLabel40 = initializer.GetControl<XRLabel>("xrLabel40");
        lbPoint16 = initializer.GetControl<XRLabel>("lbPoint16");
        cbFailureNo17 = initializer.GetControl<XRCheckBox>("cbFailureNo17");
        cbFailureYes17 = initializer.GetControl<XRCheckBox>("cbFailureYes17");
        cbControled17 = initializer.GetControl<XRCheckBox>("cbControled17");
        xrLabel42 = initializer.GetControl<XRLabel>("xrLabel42");
        lbPoint17 = initializer.GetControl<XRLabel>("lbPoint17");
        lbPoint22 = initializer.GetControl<XRLabel>("lbPoint22");
        xrLabel50 = initializer.GetControl<XRLabel>("xrLabel50");
        cbControled22 = initializer.GetControl<XRCheckBox>("cbControled22");
        cbFailureYes22 = initializer.GetControl<XRCheckBox>("cbFailureYes22");
        cbFailureNo22 = initializer.GetControl<XRCheckBox>("cbFailureNo22");
        lbPoint21 = initializer.GetControl<XRLabel>("lbPoint21");
        xrLabel48 = initializer.GetControl<XRLabel>("xrLabel48");
        cbControled21 = initializer.GetControl<XRCheckBox>("cbControled21");
        cbFailureYes21 = initializer.GetControl<XRCheckBox>("cbFailureYes21");
        cbFailureNo21 = initializer.GetControl<XRCheckBox>("cbFailureNo21");
        cbFailureNo20 = initializer.GetControl<XRCheckBox>("cbFailureNo20");
        cbFailureYes20 = initializer.GetControl<XRCheckBox>("cbFailureYes20");
        cbControled20 = initializer.GetControl<XRCheckBox>("cbControled20");
        xrLabel47 = initializer.GetControl<XRLabel>("xrLabel47");
        lbPoint20 = initializer.GetControl<XRLabel>("lbPoint20");
        lbPoint19 = initializer.GetControl<XRLabel>("lbPoint19");
        xrLabel44 = initializer.GetControl<XRLabel>("xrLabel44");
        cbControled19 = initializer.GetControl<XRCheckBox>("cbControled19");
        cbFailureYes19 = initializer.GetControl<XRCheckBox>("cbFailureYes19");
        cbFailureNo19 = initializer.GetControl<XRCheckBox>("cbFailureNo19");
        cbFailureNo18 = initializer.GetControl<XRCheckBox>("cbFailureNo18");
        cbFailureYes18 = initializer.GetControl<XRCheckBox>("cbFailureYes18");
        cbControled18 = initializer.GetControl<XRCheckBox>("cbControled18");
        xrLabel43 = initializer.GetControl<XRLabel>("xrLabel43");
        lbPoint18 = initializer.GetControl<XRLabel>("lbPoint18");
        lbTransport = initializer.GetControl<XRLabel>("lbTransport");
        lbPoint23 = initializer.GetControl<XRLabel>("lbPoint23");
        xrLabel54 = initializer.GetControl<XRLabel>("xrLabel54");
        cbControled23 = initializer.GetControl<XRCheckBox>("cbControled23");
        cbFailureYes23 = initializer.GetControl<XRCheckBox>("cbFailureYes23");
        cbFailureNo23 = initializer.GetControl<XRCheckBox>("cbFailureNo23");
        cbFailureNo24 = initializer.GetControl<XRCheckBox>("cbFailureNo24");
        cbFailureYes24 = initializer.GetControl<XRCheckBox>("cbFailureYes24");
        cbControled24 = initializer.GetControl<XRCheckBox>("cbControled24");
        xrLabel53 = initializer.GetControl<XRLabel>("xrLabel53");
        lbPoint24 = initializer.GetControl<XRLabel>("lbPoint24");
        lbPoint25 = initializer.GetControl<XRLabel>("lbPoint25");
        xrLabel49 = initializer.GetControl<XRLabel>("xrLabel49");
        cbControled25 = initializer.GetControl<XRCheckBox>("cbControled25");
        cbFailureYes25 = initializer.GetControl<XRCheckBox>("cbFailureYes25");
        cbFailureNo25 = initializer.GetControl<XRCheckBox>("cbFailureNo25");
        cbFailureNo26 = initializer.GetControl<XRCheckBox>("cbFailureNo26");
        cbFailureYes26 = initializer.GetControl<XRCheckBox>("cbFailureYes26");
        cbControled26 = initializer.GetControl<XRCheckBox>("cbControled26");
        xrLabel46 = initializer.GetControl<XRLabel>("xrLabel46");
        lbPoint26 = initializer.GetControl<XRLabel>("lbPoint26");
        cbFailureNo27 = initializer.GetControl<XRCheckBox>("cbFailureNo27");
        cbFailureYes27 = initializer.GetControl<XRCheckBox>("cbFailureYes27");
        cbControled27 = initializer.GetControl<XRCheckBox>("cbControled27");
        xrLabel41 = initializer.GetControl<XRLabel>("xrLabel41");
        lbPoint27 = initializer.GetControl<XRLabel>("lbPoint27");
        lbCarEquip = initializer.GetControl<XRLabel>("lbCarEquip");
        lbPoint28 = initializer.GetControl<XRLabel>("lbPoint28");
        xrLabel59 = initializer.GetControl<XRLabel>("xrLabel59");
        cbControled28 = initializer.GetControl<XRCheckBox>("cbControled28");
        cbFailureYes28 = initializer.GetControl<XRCheckBox>("cbFailureYes28");
        cbFailureNo28 = initializer.GetControl<XRCheckBox>("cbFailureNo28");
        cbFailureNo29 = initializer.GetControl<XRCheckBox>("cbFailureNo29");
        cbFailureYes29 = initializer.GetControl<XRCheckBox>("cbFailureYes29");
        cbControled29 = initializer.GetControl<XRCheckBox>("cbControled29");
        xrLabel58 = initializer.GetControl<XRLabel>("xrLabel58");
        lbPoint29 = initializer.GetControl<XRLabel>("lbPoint29");
        lbPoint30 = initializer.GetControl<XRLabel>("lbPoint30");
        xrLabel55 = initializer.GetControl<XRLabel>("xrLabel55");
        cbControled30 = initializer.GetControl<XRCheckBox>("cbControled30");
        cbFailureYes30 = initializer.GetControl<XRCheckBox>("cbFailureYes30");
        cbFailureNo30 = initializer.GetControl<XRCheckBox>("cbFailureNo30");
        cbFailureNo31 = initializer.GetControl<XRCheckBox>("cbFailureNo31");
        cbFailureYes31 = initializer.GetControl<XRCheckBox>("cbFailureYes31");
        cbControled31 = initializer.GetControl<XRCheckBox>("cbControled31");
        xrLabel52 = initializer.GetControl<XRLabel>("xrLabel52");
        lbPoint31 = initializer.GetControl<XRLabel>("lbPoint31");
        cbKat3 = initializer.GetControl<XRCheckBox>("cbKat3");
        cbKat2 = initializer.GetControl<XRCheckBox>("cbKat2");
        cbKat1 = initializer.GetControl<XRCheckBox>("cbKat1");
        xrLabel45 = initializer.GetControl<XRLabel>("xrLabel45");
        lbPoint39 = initializer.GetControl<XRLabel>("lbPoint39");
        lbPoint40 = initializer.GetControl<XRLabel>("lbPoint40");
        xrLabel38 = initializer.GetControl<XRLabel>("xrLabel38");
        fldItem40 = initializer.GetControl<XRLabel>("fldItem40");
        fldProtAtt = initializer.GetControl<XRLabel>("fldProtAtt");
        lbNote = initializer.GetControl<XRLabel>("lbNote");
        fldDriverSay = initializer.GetControl<XRLabel>("fldDriverSay");
        xrLabel57 = initializer.GetControl<XRLabel>("xrLabel57");
        lbDriverSays = initializer.GetControl<XRLabel>("lbDriverSays");
        lbPoint41 = initializer.GetControl<XRLabel>("lbPoint41");
        fldItem41 = initializer.GetControl<XRLabel>("fldItem41");
        lbDriverSign = initializer.GetControl<XRLabel>("lbDriverSign");
        lbCarrierSign = initializer.GetControl<XRLabel>("lbCarrierSign");
        xrTable1 = initializer.GetControl<XRTable>("xrTable1");
        xrTableRow1 = initializer.GetControl<XRTableRow>("xrTableRow1");
        lbPozn1 = initializer.GetControl<XRTableCell>("lbPozn1");
        lbPozn2 = initializer.GetControl<XRTableCell>("lbPozn2");
        lbPozn3 = initializer.GetControl<XRTableCell>("lbPozn3");
        lbTitlePrint = initializer.GetControl<XRLabel>("lbTitlePrint");
        xrPageInfo1 = initializer.GetControl<XRPageInfo>("xrPageInfo1");
    }
}
