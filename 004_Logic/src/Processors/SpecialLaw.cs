/*
 * Returns the special-provision text for one item, one method per topic, each based on one P
 * field. Most methods go through rule-aware getters or ZenrenexRidDifferences with
 * StaticConfig.Rule, so results depend on the globally active rule. For a null item, the GetP*
 * wrappers, GetObaly and GetSpolecneBaleni return null.
 */
using Logic.Config;
using Logic.Extensions;
using Logic.Helpers;

namespace Logic.Processors;

public static class SpecialLaw
{
    /// <summary>
    /// P6 is cleaned, then passed with the active rule to ZenrenexRidDifferences.Process.
    /// </summary>
    public static string? GetGeneral(DecryptableZenrenex? matter) {
        return ZenrenexRidDifferences.Process(ZenrenexFieldCleaner.CleanP6(matter?.P6, false), StaticConfig.Rule);
    }

    public static string? GetLoadUnloadManipulation(DecryptableZenrenex? matter) {
        if (matter is null) {
            return null;
        }

        return matter.GetP18(StaticConfig.Rule);
    }

    public static string? GetProvoz(DecryptableZenrenex? matter) {
        if (matter is null) {
            return null;
        }

        return matter.GetP19(StaticConfig.Rule);
    }

    public static string? GetPrepravaKusu(DecryptableZenrenex? matter) {
        if (matter is null) {
            return null;
        }

        return matter.GetP16(StaticConfig.Rule);
    }

    public static string? GetLatkyVolneLozene(DecryptableZenrenex? matter) {
        if (matter is null) {
            return null;
        }

        return matter.GetP17(StaticConfig.Rule);
    }

    public static string? GetCisterny(DecryptableZenrenex? matter) {
        if (matter is null) {
            return null;
        }

        return matter.GetP13(StaticConfig.Rule);
    }

    public static string? GetPremistitelneCisterny(DecryptableZenrenex? matter) {
        // P11 is passed to the rule-differences step as it is, without the cleaning that
        // GetGeneral applies to P6.
        return ZenrenexRidDifferences.Process(matter?.P11, StaticConfig.Rule);
    }

    public static string? GetObaly(DecryptableZenrenex? matter) {
        if (string.IsNullOrEmpty(matter?.P9a)) {
            return null;
        }

        // Text that refers to a chapter is returned unchanged.
        if (GeneralZenrenex.IsTextReferingToChapter(matter?.P9a).matches) {
            return matter?.P9a;
        }

        // Any other text is split into items and joined again with single spaces, which normalises
        // the separators.
        var words = Splitter.GetP9aItems(matter?.P9a);
        var p9a = string.Join(' ', words);
        return p9a;
    }

    public static string? GetSpolecneBaleni(DecryptableZenrenex? matter) {
        return matter?.P9b;
    }
}
