using System.Collections.Generic;
using Data.Models;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Logic.HelperModels;
using Logic.Localization;

namespace Logic.Reports;

/// <summary>
/// Control protocol on the 2022 form, also used for the PCR1 and SOD1 versions and any unknown
/// version. The header comes from the protocol row; the form values get one caption and one value
/// each, in the order the form gave them.
/// </summary>
public class ReportProtokol2022 : XtraReport
{
    private DetailBand Detail;
    private XRLabel lbTitle;
    private XRLabel lbPlace;
    private XRLabel fldPlace;
    private XRLabel lbLicplate;
    private XRLabel fldLicplate;
    private XRLabel lbDate;
    private XRLabel fldDate;
    private XRPanel panelValues;

    public ReportProtokol2022(Prot prot, Dictionary<string, string> data, LanguageCode lang)
        : this(prot, data, lang, "Logic.Prints.ReportProtokol2022.repx")
    {
    }

    protected ReportProtokol2022(Prot prot, Dictionary<string, string> data, LanguageCode lang, string layoutName)
    {
        // Must run first: the fill steps below write to the controls created here.
        InitializeComponent(layoutName);

        var culture = TextLocalizer.GetCultureByLang(lang);
        var title = $"{Gen.ResourceManager.GetString(nameof(Gen.protokol_checkProtocol), culture)} {prot.Id}";
        lbTitle.Text = title;
        lbPlace.Text = Gen.ResourceManager.GetString(nameof(Gen.protokoly_place), culture);
        fldPlace.Text = prot.Place;
        lbLicplate.Text = Gen.ResourceManager.GetString(nameof(Gen.protokoly_licplate), culture);
        fldLicplate.Text = prot.Licplate;
        lbDate.Text = Gen.ResourceManager.GetString(nameof(Gen.protokoly_date), culture);
        fldDate.Text = prot.Date?.ToString("dd.MM.yyyy");

        FillValues(data, lang);

        ReportUtils.ApplyDemoWatermarkIfApplicable(this);
        ReportUtils.SetupExportFileName(this, title);
    }

    /// <summary>
    /// The caption and the value of a key sit in panels of their own, so translating the caption
    /// leaves the value alone and filling the value leaves the caption alone. A value of "0" or "1"
    /// came from a check box or radio button and prints as a check mark.
    /// </summary>
    private void FillValues(Dictionary<string, string> data, LanguageCode lang)
    {
        var utils = new ReportProtokolUtils(lang, data);

        foreach (var (key, value) in data)
        {
            var caption = new XRPanel { Name = "caption_" + key };
            var captionLabel = new XRLabel { Name = "lb_" + key, Tag = key };
            caption.Controls.Add(captionLabel);
            utils.SetLocalization(caption);
            // A key without a word in the "protocol" table keeps the key as its caption.
            if (string.IsNullOrEmpty(captionLabel.Text)) captionLabel.Text = key;

            var field = new XRPanel { Name = "field_" + key };
            field.Controls.Add(new XRLabel { Name = "fld_" + key, Tag = value is "0" or "1" ? "checkbox_" + key : key });
            utils.FillAutoFields(field);

            var row = new XRPanel { Name = "row_" + key };
            row.Controls.AddRange(new XRControl[] { caption, field });
            panelValues.Controls.Add(row);
        }
    }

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
