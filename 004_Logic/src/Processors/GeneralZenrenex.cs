/*
 * Reads values from a Zenrenex record that differ by rule for the ZENRENEX and RID rules. These
 * cover the denial and exclusion flags, the hazard identification number, and chapter references
 * found in text. The RID hazard identification number depends on a no-transport flag supplied by
 * the caller, which IsNoTransport can produce.
 */
using System.Text.RegularExpressions;
using Data.Models;
using Logic.Config;

namespace Logic.Processors;

public class GeneralZenrenex {
    /// <summary>
    /// Both calls always run. Rules other than ZENRENEX and RID report false.
    /// </summary>
    public static bool IsNoTransport(Zenrenex matter, RuleNum rule) {
        bool b = IsDenied(matter, rule);
        bool a = IsNot(matter, rule);
        return b || a;
    }
    
    public static bool IsDenied(Zenrenex matter, RuleNum rule) {
        return rule switch {
            RuleNum.ZENRENEX => matter.ZenrenexDenied,
            RuleNum.RID => matter.RidDenied,
            _ => false
        };
    }
    
    public static bool IsNot(Zenrenex matter, RuleNum rule) {
        return rule switch {
            RuleNum.ZENRENEX => matter.ZenrenexNot,
            RuleNum.RID => matter.RidNot,
            _ => false
        };
    }
    
    public static string? GetHazardIdenfiticationNumber(Zenrenex item, RuleNum rule, bool isNoTransport) {
        // Rules other than ZENRENEX and RID throw.
        return rule switch {
            RuleNum.ZENRENEX => GetHazardIdenfiticationNumberZenrenex(item),
            RuleNum.RID => GetHazardIdenfiticationNumberRid(item, isNoTransport),
            _ => throw new NotImplementedException()
        };
    }
    
    private static string? GetHazardIdenfiticationNumberZenrenex(Zenrenex item) {
        // Under ZENRENEX, class 1 has no hazard identification number except UN 0331 and 0332.
        if (item.P3a != "1") {
            return item.P20;
        } else {
            if (item.Un == "0331" || item.Un == "0332") {
                return item.P20;
            } else {
                return null;
            }
        }
    }
    
    /// <summary>
    /// Class 1 under RID gives P3b when transport is allowed and null when it is not. Other classes
    /// give P20rid.
    /// </summary>
    private static string? GetHazardIdenfiticationNumberRid(Zenrenex item, bool isNoTransport) {
        if (item.P3a != "1") {
            return item.P20rid;
        }
        if (!isNoTransport) {
            return item.P3b;
        }
        return null;
    }

    /// <summary>
    /// Only the first "viz" match counts, and the search is case-insensitive. For example, "Viz
    /// 5.4.1" returns (true, "5.4.1"). Null, empty or unmatched text returns (false, null).
    /// </summary>
    public static (bool matches, string? chapter) IsTextReferingToChapter(string? value) {
        if (string.IsNullOrEmpty(value)) {
            return (false, null);
        }

        var match = Regexes.VizZenrenexChapter.Match(value);
        if (!match.Success) {
            return (false, null);
        }

        var result = match.Groups["chapter"].ToString();
        return (true, result);
    }
}
