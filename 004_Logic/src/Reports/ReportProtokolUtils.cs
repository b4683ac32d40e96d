/*
 * Fills and localizes the text of DevExpress report controls by walking the control tree
 * recursively, sub-bands included, and using each control's string Tag as a key. FillAutoFields
 * takes text from the dictionary given to the constructor, while SetLocalization takes it from a
 * database word lookup in the "protocol" group for the chosen language. Tags with the checkbox
 * prefix are drawn as bracket markers, and SetLocalization leaves them alone. Both methods write
 * Text on plain tagged controls, so whichever runs later decides what those controls show.
 */
using Logic.Helpers;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Logic.HelperModels;
using Data;
using Logic.Services.Abstractions;

namespace Logic.Reports;

public class ReportProtokolUtils
{
    private readonly Dictionary<string, string> _values;
    private readonly LanguageCode _lang;

    private const string _checkboxPrefix = "checkbox_";

    public ReportProtokolUtils(LanguageCode lang, Dictionary<string, string> values)
    {
        _lang = lang;
        _values = values;
    }

    /// <summary>
    /// Depth-first walk. Each child is set up before its own children and, for bands, before its
    /// sub-bands. The control passed in is never set up itself; only its descendants are.
    /// </summary>
    public void FillAutoFields(XRControl control)
    {
        foreach (XRControl sub in control.Controls)
        {
            SetupField(sub);
            FillAutoFields(sub);
            FillAutoFieldsForSubBands(sub);
        }
    }

    private void FillAutoFieldsForSubBands(XRControl control)
    {
        if (control is not Band band)
            return;

        foreach (var subBand in band.SubBands)
        {
            if (subBand is Band typedSubBand)
            {
                FillAutoFields(typedSubBand);
            }
        }
    }

    /// <summary>
    /// Tag "checkbox_agree" with value "1" gives "[x]", while "0" or a missing key gives "[  ]". A
    /// plain tag missing from the dictionary gives an empty string, which wipes any text set
    /// earlier, such as a localized label.
    /// </summary>
    private void SetupField(XRControl control)
    {
        if (control == null)
            return;

        string tag = control.Tag as string;
        if (tag == null || string.IsNullOrEmpty(tag))
            return;

        string valueKey = GetValueKeyFromTag(tag);
        bool hasValue = _values.TryGetValue(valueKey, out string value);
        if (IsTagCheckbox(tag))
        {
            if (hasValue)
            {
                control.Text = value.Equals("1") ? "[x]" : "[  ]";
            }
            else
            {
                control.Text = "[  ]";
            }
        }
        else
        {
            control.Text = hasValue ? value : "";
        }
    }

    public void SetLocalization(XRControl control)
    {
        foreach (XRControl sub in control.Controls)
        {
            string tag = sub.Tag as string;

            // Checkbox controls are skipped, so their marker text is left to FillAutoFields.
            if (tag != null && !string.IsNullOrEmpty(tag) && !IsTagCheckbox(tag))
            {
                string valueKey = GetValueKeyFromTag(tag);

                sub.Text = Localize(valueKey);
            }

            SetLocalization(sub);
            SetLocalizationForSubBands(sub);
        }
    }

    private void SetLocalizationForSubBands(XRControl control)
    {
        if (control is not Band band)
            return;

        foreach (var subBand in band.SubBands)
        {
            if (subBand is Band typedSubBand)
            {
                SetLocalization(typedSubBand);
            }
        }
    }

    /// <summary>
    /// A new database context is opened and disposed for every localized control, so a large report
    /// makes one lookup per tagged control.
    /// </summary>
    private string Localize(string key)
    {
        using (var context = DbHelper.GetContext())
        {
            return DbHelper.GetWord(context, key, "protocol", _lang.ToString());
        }
    }

    private static bool IsTagCheckbox(string tag)
    {
        return tag.StartsWith(_checkboxPrefix);
    }

    /// <summary>
    /// "checkbox_agree" becomes "agree"; a tag without the prefix is returned unchanged and used as
    /// the key directly.
    /// </summary>
    private static string GetValueKeyFromTag(string tag)
    {
        if (IsTagCheckbox(tag))
        {
            return tag.Substring(_checkboxPrefix.Length);
        }

        return tag;
    }
}
