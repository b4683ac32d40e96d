/*
 * Builds hint texts, hazard-statement lists and one quantity value for the view model from
 * database lookups. Class and code hints join P3b rows to their texts in the requested language.
 * The statement helpers split a list of codes and handle the (~*~) note markers: they attach each
 * marker to its code, rewrite it as asterisks, or remove it before looking the code up. Each
 * class-specific method queries T110312 with its own filters and passes the result to
 * GetZenrenexVysoceRizNebVeciData, which sets two shared properties together. Distance rows are
 * built from localized words and drawn into an image whose content is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.HelperModels;
using Logic.Helpers;
using RuntimeTemplater.Dtos;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
    #region Private methods

    #region Texts from db

    private string GetClassCodeHint(PellatoContext db, string trida, string kod, ZenrenexVersion version, LanguageCode lang)
    {
        // SelectMany pairs each matching P3b row with its texts in the requested language, and
        // FirstOrDefault takes the first text. If no row or text matches, the name is null.
        string nazevGenericky = db.P3b.Where(a => a.Version == version.Code && a.Trida == trida && a.Kod == kod)
            .SelectMany(p3B => db.P3bTexty.Where(a => a.P3bId == p3B.Id && a.Lang == lang.ToString()), (p3B, text) => text.Text)
            .FirstOrDefault();

        // A null name becomes empty in the interpolation, so the code still appears, e.g. "X - ".
        return $"{kod} - {nazevGenericky}";
    }

    private string GetHazardNumberTip(string kod, LanguageCode lang, ZenrenexVersion version)
    {
        // A null or empty code returns null without calling the text lookup. Otherwise the
        // looked-up text has its HTML stripped.
        return !string.IsNullOrEmpty(kod) ? Html.StripAllHtml(ZenrenexTexts.GetZenrenexText("5.3", kod, version, lang, false)) : null;
    }

    #endregion

    #region p200 hints

    /// <summary>
    /// Each marker becomes a space and the same number of asterisks, e.g. "H300(~**~)" becomes
    /// "H300 **". "(~*~)" is not a substring of the longer markers, so replacing it first leaves
    /// them intact.
    /// </summary>
    private string UpravPoznText(string text)
    {
        return text?.Replace("(~*~)", " *").Replace("(~**~)", " **").Replace("(~***~)", " ***").Replace("(~****~)", " ****");
    }

    /// <summary>
    /// Removes the space before a marker so the marker stays attached to its code when the list is
    /// later split on spaces, e.g. "H300 (~*~)" becomes "H300(~*~)".
    /// </summary>
    private string UpravPozn(string text)
    {
        return text?.Replace(" (~*~)", "(~*~)").Replace(" (~**~)", "(~**~)").Replace(" (~***~)", "(~***~)").Replace(" (~****~)", "(~****~)");
    }

    private string ZrusPoznamky(string text)
    {
        // Matches "(~", any number of asterisks (including none), then "~)".
        var regex = new System.Text.RegularExpressions.Regex(@"\(~\**~\)");

        return regex.Replace(text, string.Empty)?.Trim();
    }

    private string FindInKlas(string hVeta, string klas)
    {
        // Newlines count as separators like "/". Each item is expected in the form
        // "code;statement".
        foreach (var polozka in Common.Split(klas?.Replace(Environment.NewLine, "/"), new[] {'/'}))
        {
            var segment = Common.Split(ZrusPoznamky(polozka), new[] {';'});
            // Items with fewer than two segments are skipped. The first item whose second segment
            // equals the statement wins, and null is returned if none does.
            if ((segment.Length >= 2) && (segment[1].Trim() == hVeta))
            {
                return segment[0].Trim();
            }
        }

        return null;
    }

    private List<StringTripleDto> GetHVety(PellatoContext db, string text, string klas, ZenrenexVersion version, LanguageCode lang)
    {
        var hValues = new List<StringTripleDto>();
        // Spaces are treated like "/" separators. This works because UpravPozn has already joined
        // the markers to their codes.
        foreach (var hVeta in Common.Split(UpravPozn(text)?.Replace(' ', '/'), new[] {'/'}))
        {
            var baseHVeta = ZrusPoznamky(hVeta);
            var mean = DbHelper.GetLookup(db, baseHVeta, "H", version.Code, lang.ToString());
            var withNtp = UpravPoznText(hVeta);
            var tunnelCode = FindInKlas(baseHVeta, klas);
            // ValueTwo joins the base statement and the found code with "+". When FindInKlas finds
            // nothing, the string ends in "+", e.g. "H300+".
            hValues.Add(new StringTripleDto {ValueOne = withNtp ?? "", ValueTwo = baseHVeta + "+" + tunnelCode, Description = mean ?? ""});
        }

        return hValues;
    }

    private List<StringPairDto> GetEuhVety(PellatoContext db, string text, ZenrenexVersion version, LanguageCode lang)
    {
        var euhValues = new List<StringPairDto>();
        foreach (var eVeta in Common.Split(UpravPozn(text)?.Replace(' ', '/'), new[] {'/'}))
        {
            var baseEVeta = ZrusPoznamky(eVeta);
            var mean = DbHelper.GetLookup(db, baseEVeta, "EUH", version.Code, lang.ToString());
            // Only the base code is kept, so the note markers do not appear in the value.
            euhValues.Add(new StringPairDto {Value = baseEVeta ?? "", Description = mean ?? ""});
        }

        return euhValues;
    }

    private string GetVetyHint(PellatoContext db, string text, string typ, ZenrenexVersion version, LanguageCode lang)
    {
        string vetaHint = null;
        // Parts are split on "-" and their parentheses are removed, e.g. "(1)-(2)" gives "1" and
        // "2". Each part is looked up as typ plus number and appended on a new line with the
        // number in brackets. If no part is produced, the result stays null.
        foreach (var veta in Common.Split(text, new[] {'-'}))
        {
            var num = veta.Replace("(", "").Replace(")", "");
            vetaHint += (string.IsNullOrEmpty(vetaHint) ? "" : Environment.NewLine) + DbHelper.GetLookup(db, typ + num, "RS", version.Code, lang.ToString()) + " (" + num + ")";
        }

        return vetaHint;
    }

    #endregion

    #region ZenrenexVysoceRizNebVeci

    /// <summary>
    /// Trida 1
    /// </summary>
    private void GetZenrenexVysoceRizNebVeciTrida1(PellatoContext db, string p3a, string p3b, string un)
    {
        // The first three characters of p3b are the subclass, and the fourth character is the
        // group code used only by the 1.3 branch.
        var podtrida = Common.Substring(p3b, 0, 3);
        var skupinaSnasenlivosti = Common.Substring(p3b, 3, 1);
        string kusy;
        // Subclass 1.3 filters by group code, 1.4 by UN number, and any other subclass by class
        // and subclass alone.
        switch (podtrida)
        {
            case "1.3":
                kusy = db.T110312.Where(a => (a.Trida == p3a) && (a.Podtrida == podtrida) && (a.KlasKod == skupinaSnasenlivosti)).Select(a => a.Kusy).FirstOrDefault();
                break;

            case "1.4":
                kusy = db.T110312.Where(a => (a.Trida == p3a) && (a.Podtrida == podtrida) && (a.Un == un)).Select(a => a.Kusy).FirstOrDefault();
                break;

            default:
                kusy = db.T110312.Where(a => (a.Trida == p3a) && (a.Podtrida == podtrida)).Select(a => a.Kusy).FirstOrDefault();
                break;
        }

        GetZenrenexVysoceRizNebVeciData(kusy);
    }

    /// <summary>
    /// Trida 2
    /// </summary>
    private void GetZenrenexVysoceRizNebVeciTrida2(PellatoContext db, string p3a, string p3b, string un)
    {
        var prvek = Splitter.GetP3bItems(p3b).FirstOrDefault();
        // Five characters starting at index 1 of the first P3b item are used as the classification
        // code.
        var klasKod = Common.Substring(prvek, 1, 5);
        // This query matches rows whose UN differs from the given one or is empty.
        var kusy = db.T110312.Where(a => (a.Trida == p3a) && (a.KlasKod == klasKod) && ((a.Un != un) || string.IsNullOrEmpty(a.Un))).Select(a => a.Kusy).FirstOrDefault();

        GetZenrenexVysoceRizNebVeciData(kusy);
    }

    /// <summary>
    /// Trida 3, 4
    /// </summary>
    private void GetZenrenexVysoceRizNebVeciTrida3a4x(PellatoContext db, string p3a, string p3b, string p4)
    {
        var prvek = Splitter.GetP3bItems(p3b).FirstOrDefault();
        var klasKod = Common.Substring(prvek, 0, 1);
        // An empty KlasKod or ObalSkup in a row acts as a wildcard. FirstOrDefault returns the
        // first match in query order.
        var kusy = db.T110312.Where(a => (a.Trida == p3a) && ((a.KlasKod == klasKod) || string.IsNullOrEmpty(a.KlasKod)) && ((a.ObalSkup == p4) || string.IsNullOrEmpty(a.ObalSkup)))
            .Select(a => a.Kusy).FirstOrDefault();

        GetZenrenexVysoceRizNebVeciData(kusy);
    }

    /// <summary>
    /// Trida 5.1, 6.1, 8
    /// </summary>
    private void GetZenrenexVysoceRizNebVeciTrida51a61a8(PellatoContext db, string p3a, string p3b, string p4, string un)
    {
        var prvek = Splitter.GetP3bItems(p3b).FirstOrDefault();
        var klasKod = Common.Substring(prvek, 0, 1);
        var kusy = db.T110312
            .Where(a => (a.Trida == p3a) && ((a.KlasKod == klasKod) || string.IsNullOrEmpty(a.KlasKod)) && ((a.ObalSkup == p4) || string.IsNullOrEmpty(a.ObalSkup)) &&
                        ((a.Un == un) || string.IsNullOrEmpty(a.Un))).Select(a => a.Kusy).FirstOrDefault();

        GetZenrenexVysoceRizNebVeciData(kusy);
    }

    /// <summary>
    /// Trida 6.2
    /// </summary>
    private void GetZenrenexVysoceRizNebVeciTrida62(PellatoContext db, string p3a, string p20, string un)
    {
        // When p20 is "606", the condition is false for every row, so kusy is null and the value
        // is disabled.
        var kusy = db.T110312.Where(a => (a.Trida == p3a) && (a.Un == un) && (p20 != "606")).Select(a => a.Kusy).FirstOrDefault();

        GetZenrenexVysoceRizNebVeciData(kusy);
    }

    private void GetZenrenexVysoceRizNebVeciData(string mnozstvi)
    {
        // Both properties are set together, and the value is enabled exactly when the quantity is
        // non-empty.
        ZenrenexVysoceRizNebVeci = mnozstvi;
        ZenrenexVysoceRizNebVeciEnabled = !string.IsNullOrEmpty(mnozstvi);
    }

    private string GetDistancesBase64(PellatoContext db, Distances dist, string suffix, LanguageCode lang)
    {
        // The image name comes from the suffix, e.g. suffix "x" gives "bv3x.gif" in the images
        // folder.
        var file = Path.Combine(_settings.ImagesForHtmlPath.Value, $"bv3{suffix}.gif");
        // Missing distances show as "-". Rows 1 and 2 form a bracketed pair in metres, and rows 3
        // and 4 give day and night distances in kilometres.
        string row1 = $"({DbHelper.GetWord(db, "SSmallSpills", "dist", lang.ToString())} {dist?.Sim ?? "-"} m,";
        string row2 = $"{DbHelper.GetWord(db, "SLargeSpills", "dist", lang.ToString())} {dist?.Lim ?? "-"} m)";
        string row3 = $"({DbHelper.GetWord(db, "SSmallSpills", "dist", lang.ToString())}: {DbHelper.GetWord(db, "SDay", "dist", lang.ToString())} {dist?.Spdm ?? "-"} km, {DbHelper.GetWord(db, "SNight", "dist", lang.ToString())} {dist?.Spnm ?? "-"} km)";
        string row4 = $"({DbHelper.GetWord(db, "SLargeSpills", "dist", lang.ToString())}: {DbHelper.GetWord(db, "SDay", "dist", lang.ToString())} {dist?.Lpdm ?? "-"} km, {DbHelper.GetWord(db, "SNight", "dist", lang.ToString())} {dist?.Lpnm ?? "-"} km)";
        
        // Returns null if the imager returns null.
        return _imager.GetMainDistancesBase64(file, row1, row2, row3, row4)?.Content;
    }

    #endregion

    #endregion

    public string GetLocalizedString(string name, string section)
    {
        // A new context is opened for each call and disposed when the method returns.
        using var db = DbHelper.GetContext();

        return DbHelper.GetWord(db, name, section, Lang.ToString());
    }
}
