/*
 * Looks up resource strings with a culture chosen in order: a given culture, else the process-wide
 * culture set by HardSetCulture, else the resource manager's default. The six language cultures
 * are created on first use and cached in static fields. HardSetCulture also assigns its culture to
 * Gen.Culture and OnlineLicenseResponseCodeLoc.Culture.
 */
using Logic.Helpers;
using Logic.HelperModels;

namespace Logic.Localization;

public static class TextLocalizer
{
    /// <summary>
    /// Set only by HardSetCulture; while it is null, lookups without an explicit culture use the
    /// default.
    /// </summary>
    private static System.Globalization.CultureInfo? _globalCulture;

    private static System.Globalization.CultureInfo? _cultureCz;
    private static System.Globalization.CultureInfo? _cultureEn;
    private static System.Globalization.CultureInfo? _cultureDe;
    private static System.Globalization.CultureInfo? _cultureFr;
    private static System.Globalization.CultureInfo? _cultureSk;
    private static System.Globalization.CultureInfo? _culturePl;

    public static string? GetText(System.Resources.ResourceManager resourceManager, string key, System.Globalization.CultureInfo? culture = null)
    {
        if (culture != null)
        {
            return resourceManager.GetString(key, culture);
        }

        if (_globalCulture != null)
        {
            return resourceManager.GetString(key, _globalCulture);
        }

        // vratim defaultni system culture
        return resourceManager.GetString(key);
    }

    /// <summary>
    /// For a defined LanguageCode the culture comes from GetCultureByLang; an undefined value
    /// throws there.
    /// </summary>
    public static string? GetText(System.Resources.ResourceManager resourceManager, string key, LanguageCode lang)
    {
        var culture = GetCultureByLang(lang);
        if (culture != null)
        {
            return resourceManager.GetString(key, culture);
        }

        if (_globalCulture != null)
        {
            return resourceManager.GetString(key, _globalCulture);
        }

        // vratim defaultni system culture
        return resourceManager.GetString(key);
    }

    /// <summary>
    /// ??= creates each culture once and caches it, so repeated calls return the same instance. CZ
    /// maps to the specific culture for "cs", which is cs-CZ. Values outside the six cases throw
    /// through ExhaustiveMatch.Failed.
    /// </summary>
    public static System.Globalization.CultureInfo GetCultureByLang(LanguageCode lang)
    {
        return lang switch
        {
            LanguageCode.CZ => _cultureCz ??= System.Globalization.CultureInfo.CreateSpecificCulture("cs"),
            LanguageCode.EN => _cultureEn ??= System.Globalization.CultureInfo.CreateSpecificCulture("en"),
            LanguageCode.DE => _cultureDe ??= System.Globalization.CultureInfo.CreateSpecificCulture("de"),
            LanguageCode.SK => _cultureSk ??= System.Globalization.CultureInfo.CreateSpecificCulture("sk"),
            LanguageCode.FR => _cultureFr ??= System.Globalization.CultureInfo.CreateSpecificCulture("fr"),
            LanguageCode.PL => _culturePl ??= System.Globalization.CultureInfo.CreateSpecificCulture("pl"),
            _ => throw ExhaustiveMatching.ExhaustiveMatch.Failed(lang)
        };
    }

    /// <summary>
    /// Affects later GetText calls that pass no culture. Calls that pass a LanguageCode still use
    /// that language's culture.
    /// </summary>
    public static void HardSetCulture(System.Globalization.CultureInfo culture)
    {
        _globalCulture = culture;

        Gen.Culture = culture;
        OnlineLicenseResponseCodeLoc.Culture = culture;
    }
}
