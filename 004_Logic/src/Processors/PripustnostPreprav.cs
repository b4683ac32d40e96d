/*
 * Computes yes/no flags from raw column values. Most flags return false whenever the caller marks
 * the item as not transportable.
 */
using Logic.Helpers;

namespace Logic.Processors;

public static class PripustnostPreprav {
    public static bool KusovaPodoba(string p8) {
        return !string.IsNullOrEmpty(p8);
    }
    
    public static bool VolneLozene(string p10, string p17, bool isNoTransport) {
        bool param_BK1 = Common.Contains(p10, "BK1");
        bool param_BK2 = Common.Contains(p10, "BK2");
        bool param_BK3 = Common.Contains(p10, "BK3");
        // The non-short-circuit | binds tighter than &&, so the whole OR is combined with the
        // no-transport test.
        return ((!string.IsNullOrEmpty(p17) | param_BK1) | param_BK2) | param_BK3 && !isNoTransport;
    }
    
    public static bool Cisterny(string p12, bool isNoTransport) {
        return !string.IsNullOrEmpty(p12) && !isNoTransport;
    }
    
    public static bool PremCisterny(string p10, bool isNoTransport) {
        // "(M)" and "BK1" to "BK3" are removed, and the flag is true if anything else remains. For
        // example, "BK2 (M)" gives false and "(M) T4" gives true.
        return !string.IsNullOrEmpty(p10?.Replace("(M) ", "(M)")?.Replace("(M)", "")?.Replace("BK1", "")?.Replace("BK2", "")?.Replace("BK3", "")?.Trim()) && !isNoTransport;
    }
    
    public static bool BatVozidlo(string p3a, string p12, string p20, bool isNoTransport) {
        if (string.IsNullOrEmpty(p12)) {
            return false;
        }
        if (isNoTransport) {
            return false;
        }
        // Needs "(M)" in the value. The result is false only when all three prefixes match: p12
        // starts with "R", p3a with "3" and p20 with "22".
        return Common.Contains(p12, "(M)") && (!Common.StartsWith(p12, "R") || !Common.StartsWith(p3a, "3") || !Common.StartsWith(p20, "22"));
    }
}
