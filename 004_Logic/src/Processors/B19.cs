/*
 * Decides whether a ZENRENEX item gets the B19 flag and builds the description key, accent flag
 * and tooltip text for it. Each public method takes the context, the item and the version. From
 * these it looks up the Chem row by version code and UN number, and the IMDG P4 value. It then
 * checks the WGK value, the UN lists in Logic.Config.Constants, the GHS09 CLP symbol, the P3b code
 * and the DSD data. The same private checks are reused with different orders and outcomes. So a
 * change to one check affects the flag, the key and the tooltip together.
 */
using Data;
using Data.Contexts;
using Data.Models;

namespace Logic.Processors {
    public static class B19 {
        /// <summary>
        /// A null chem turns every Chem-based test into a test on an empty string. In that case
        /// only the P3b check and the UN list can give true.
        /// </summary>
        private static bool HasFishMarkDsd(string un, string p3b, Chem chem) {
            string dsdR = chem?.DsdR ?? "";
            string dsdSymbol = chem?.DsdSymbol ?? "";
            string clp = chem?.ClpSymbol ?? "";
            // All seven tests are evaluated before Any is called, so none of them short-circuits.
            // The R-phrase string is wrapped in dashes so that whole tokens match. For example,
            // "36/38-50" becomes "-36/38-50-", which contains "-50-". "50/53" does not contain
            // "-50-", so it has its own entry.
            var hasFishMarkDsd = new bool[]{
                IsB19Ghs(clp),
                IsP3bM789(p3b),
                dsdSymbol.Contains("N"),
                $"-{dsdR}-".Contains("-50-"),
                $"-{dsdR}-".Contains("-50/53-"),
                $"-{dsdR}-".Contains("-51/53-"),
                Logic.Config.Constants.B19MattersZenrenex.Contains(un)
            }.Any((condition) => condition);
            return hasFishMarkDsd;
        }

        /// <summary>
        /// The checks run in order and return on the first hit. The IMDG and Chem queries run only
        /// when the WGK value and the UN lists give no match.
        /// </summary>
        public static bool HasB19(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version) {
            if (IsValidWgk(item.Wgk)) {
                return true;
            }
            if (Logic.Config.Constants.B19Matters.Contains(item.Un)) {
                return true;
            }
            if (Logic.Config.Constants.B19MattersZenrenex.Contains(item.Un)) {
                return true;
            }
            if (IsContainedInB19MattersClpAny(item.Un)) {
                return true;
            }
            if (ImdgP4ContainsP(GetImdgP4(db, item, version, item.Un))) {
                return true;
            }

            Chem? chem = GetChemForMatter(db, version, item.Un);
            if (HasFishMarkDsd(item.Un, item.P3b, chem)) {
                return true;
            }
            return false;
        }

        public static bool HasFishMark(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version) {
            Chem? chem = GetChemForMatter(db, version, item.Un);
            return HasFishMarkDsd(item.Un, item.P3b, chem);
        }

        public static string GetB19Description(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version, HelperModels.LanguageCode lang) {
            B19Description key = GetB19DescriptionKey(db, item, version);
            return DbHelper.GetWord(db, key.ToString(), "main", lang.ToString());
        }

        /// <summary>
        /// The key starts as SB19Q and later checks overwrite earlier ones. A GHS09 symbol or a P3b
        /// hit therefore beats the UN lists. For example, a UN number in B19Matters with P3b "M7"
        /// ends with SB19, not SB19V.
        /// </summary>
        public static B19Description GetB19DescriptionKey(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version) {
            B19Description key = B19Description.SB19Q;
            Chem? chem = GetChemForMatter(db, version, item.Un);
            if (Logic.Config.Constants.B19Matters.Contains(item.Un)) {
                key = B19Description.SB19V;
            }
            if (Logic.Config.Constants.B19MattersZenrenex.Contains(item.Un)) {
                key = B19Description.SB19V;
            }
            if (IsB19Ghs(chem?.ClpSymbol ?? "")) {
                key = B19Description.SB19;
            }
            if (IsP3bM789(item.P3b)) {
                key = B19Description.SB19;
            }
            return key;
        }

        /// <summary>
        /// The IMDG value is queried before the WGK check, so the query runs even when WGK alone
        /// returns true.
        /// </summary>
        public static bool IsB19DescriptionAccented(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version) {
            string imdgP4 = GetImdgP4(db, item, version, item.Un);
            if (IsValidWgk(item.Wgk)) {
                return true;
            }
            if (IsContainedInB19MattersClpAny(item.Un)) {
                return true;
            }
            if (ImdgP4ContainsP(imdgP4)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The additional text, when present, is separated from the base hint by one blank line.
        /// </summary>
        public static string GetB19Tooltip(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version, HelperModels.LanguageCode lang) {
            string basePart = DbHelper.GetWord(db, "SB19Hint", "main", lang.ToString());
            var key = GetB19TooltipKey(db, item, version);
            string additional = GetB19TooltipAdditional(db, item, lang, key);
            if (string.IsNullOrEmpty(additional)) {
                return basePart;
            }
            return basePart + Environment.NewLine + Environment.NewLine + additional;
        }

        /// <summary>
        /// Each tooltip kind maps to one translated word, or to the "SB19QHint" word joined with
        /// one line break to a second text. Any B19Tooltip value not listed throws
        /// NotImplementedException.
        /// </summary>
        private static string GetB19TooltipAdditional(PellatoContext db, Zenrenex item, HelperModels.LanguageCode lang, B19Tooltip tooltip) {
            string Translate(string key) {
                return DbHelper.GetWord(db, key, "main", lang.ToString());
            }

            string Combine(string[] parts) {
                return string.Join(Environment.NewLine, parts);
            }

            switch (tooltip) {
                case B19Tooltip.DSD:
                    return Translate("SB19DSD");
                case B19Tooltip.Q_IMDG:
                    return Combine(new string[]{
                        Translate("SB19QHint"),
                        Translate("SB19IMDG")
                    });
                case B19Tooltip.Q_H:
                    return Combine(new string[]{
                        Translate("SB19QHint"),
                        Translate("SB19H")
                    });
                case B19Tooltip.VYHLASKA:
                    return Translate("SB19Vyhlaska");
                case B19Tooltip.WGK_Q:
                    // For WGK "2", this builds "WGK 2 - " followed by the translation of "SWGK2".
                    // That string is then filled into the "SB19WGK" template.
                    string wgk = "WGK " + item.Wgk + " - " + Translate("SWGK" + item.Wgk);
                    string text = Logic.Helpers.StringTemplater.Fill<string>(Translate("SB19WGK"), wgk);
                    return Combine(new string[]{
                        Translate("SB19QHint"),
                        text
                    });
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The first matching rule wins, and Q_IMDG is also returned when nothing matches. The
        /// GHS09 test here uses Common.Contains on the possibly null ClpSymbol instead of IsB19Ghs.
        /// </summary>
        public static B19Tooltip GetB19TooltipKey(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version) {
            Chem? matter = GetChemForMatter(db, version, item.Un);
            string imdgP4 = GetImdgP4(db, item, version, item.Un);
            if (IsP3bM789(item.P3b) || Logic.Helpers.Common.Contains(matter?.ClpSymbol, "GHS09")) {
                return B19Tooltip.DSD;
            }
            if (ImdgP4ContainsP(imdgP4)) {
                return B19Tooltip.Q_IMDG;
            }
            if (IsContainedInB19MattersClpAny(item.Un)) {
                return B19Tooltip.Q_H;
            }
            if (Logic.Config.Constants.B19Matters.Contains(item.Un) || Logic.Config.Constants.B19MattersZenrenex.Contains(item.Un)) {
                return B19Tooltip.VYHLASKA;
            }
            if (IsValidWgk(item.Wgk)) {
                return B19Tooltip.WGK_Q;
            }
            return B19Tooltip.Q_IMDG;
        }

        private static bool IsContainedInB19MattersClpAny(string un) {
            return Logic.Config.Constants.B19MattersClp.Contains(un)
                || Logic.Config.Constants.B19MattersClpHp.Contains(un)
                || Logic.Config.Constants.B19MattersClpAlarm.Contains(un)
                || Logic.Config.Constants.B19MattersClpAlarmHp.Contains(un);
        }

        private static bool IsP3bM789(string p3b) {
            // This is a substring test against the delimited list. "M7" passes and "M9" does not.
            // Null or empty returns false.
            return !string.IsNullOrEmpty(p3b) && "|M6|M7|M8|".Contains(p3b);
        }

        private static bool IsB19Ghs(string clpSymbol) {
            // Needs a non-null argument. Callers pass an empty string when there is no Chem row.
            return clpSymbol.Contains("GHS09");
        }

        /// <summary>
        /// Any "SP" in the value gives false, even if another P is present. For example, "P" gives
        /// true and "SP1" gives false.
        /// </summary>
        private static bool ImdgP4ContainsP(string imdgP4) {
            if (Logic.Helpers.Common.Contains(imdgP4, "SP")) {
                return false;
            }
            return Logic.Helpers.Common.Contains(imdgP4, "P");
        }

        private static Chem? GetChemForMatter(PellatoContext db, HelperModels.ZenrenexVersion version, string un) {
            // Returns the first Chem row with the version code and UN number, or null.
            return db.Chem.FirstOrDefault(a => a.Version == version.Code && a.Un == un);
        }

        private static string GetImdgP4(PellatoContext db, Zenrenex item, HelperModels.ZenrenexVersion version, string un) {
            // The IMDG row is matched where its P5 equals the ZENRENEX item's P4, and that row's P4
            // column is returned. The result is null when no row matches.
            return db.Imdg.Where(a => a.Version == version.Code && a.Un == un && a.P5 == item.P4).Select(a => a.P4).FirstOrDefault();
        }

        private static bool IsValidWgk(string wgk) {
            // WGK "0" is treated the same as having no WGK.
            return !string.IsNullOrEmpty(wgk) && wgk != "0";
        }
    }
}
