/*
 * Fills the view model's properties for one selected item, section by section, from the item's
 * P-fields and from lookups in the database context. Each method writes only its own group of
 * properties. Several of them first reset or overwrite those properties, so values left from the
 * previously shown item are replaced. Flags are derived from string tests on the fields, or from
 * the isNoTransport switch, which turns most sections off. The remaining methods parse field text
 * into lists, or fetch localized and decrypted texts for tooltips.
 */
using System;
using System.Linq;
using Data;
using Data.Contexts;
using Logic.Config;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers.CodeLoading;
using Logic.Processors;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using Zenrenex = Data.Models.Zenrenex;
using RuntimeTemplater.Dtos;

namespace Logic.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        #region LoadZenrenexMattersForUn

        /// <summary>
        /// Generates the marking images for the matter under Versioner.CurrentVersion and puts them
        /// into OznaceniVozidlaImages. Without a current version it logs an error and leaves the
        /// collection as it was.
        /// </summary>
        private void LoadPodmOznaceniVozidla(PellatoContext db, DecryptableZenrenex matter, LanguageCode lang, RuleType ruleType, bool isNoTransport)
        {
            var version = Versioner.CurrentVersion;

            if (version == null)
            {
                _logger.LogError("One or more parameters are invalid: version");
                return;
            }

            var oznaceni_vozidla = OznaceniVozidlaCreator.GenerateAllOznaceniVozidlaForMatter(db, matter, version, lang, ruleType);
            OznaceniVozidlaImages.ReplaceRange(oznaceni_vozidla);
        }


        /// <summary>
        /// Each of the five PripustnostPreprav results drives both the Checked and the Enabled
        /// property, so an option is ticked exactly when it is available. The first three results
        /// also enable or disable the matching secondary code section.
        /// </summary>
        internal void GetPodmCheckBoxes(Zenrenex item, bool isNoTransport)
        {
            var kusovaPodoba = PripustnostPreprav.KusovaPodoba(item.P8);
            PodmKusovaPodobaChecked = kusovaPodoba;
            PodmKusovaPodobaEnabled = kusovaPodoba;
            CodeSections.Secondary_Kus.IsEnabled = kusovaPodoba;

            var volneLozene = PripustnostPreprav.VolneLozene(item.P10, item.P17, isNoTransport);
            PodmVolneLozeneChecked = volneLozene;
            PodmVolneLozeneEnabled = volneLozene;
            CodeSections.Secondary_Prepr.IsEnabled = volneLozene;

            var cisterny = PripustnostPreprav.Cisterny(item.P12, isNoTransport);
            PodmCisternyChecked = cisterny;
            PodmCisternyEnabled = cisterny;
            CodeSections.Secondary_Cist.IsEnabled = cisterny;

            var premCisterny = PripustnostPreprav.PremCisterny(item.P10, isNoTransport);
            PodmPremCisternyChecked = premCisterny;
            PodmPremCisternyEnabled = premCisterny;
            //CodeCategory.Secondary_... neni pro premCisterny

            var batVozidlo = PripustnostPreprav.BatVozidlo(item.P3a, item.P12, item.P20, isNoTransport);
            // This flag is also set into both Checked and Enabled, with no code section attached.
            PodmBatVozidloChecked = batVozidlo;
            PodmBatVozidloEnabled = batVozidlo;
        }

        internal void GenerateEquipmentPreview(Zenrenex item, LanguageCode lang)
        {
            EquipmentPreview equipment = HtmlTemplateCreator.GetEquipmentPreview(item, lang);
            EquipmentPreview = equipment;
        }

        /// <summary>
        /// Cleared first so that a failed lookup never shows the previous item's tip.
        /// </summary>
        internal void GetPodmTunelTip(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
        {
            PodmTunelTip = null;
            var lookupP15a = db.Lookup.FirstOrDefault(a => a.Lang == lang.ToString() && a.Version == version.Code &&
                                                          a.Type == "P15" && a.Code == item.P15a);

            // If there is no Lookup row of type "P15" for this language, version and P15a code, or
            // its text is empty, the tip falls back to the localized "SClickForMoreInfo" word, or
            // to "" when that word is missing.
            if (string.IsNullOrEmpty(lookupP15a?.Text))
            {
                PodmTunelTip = DbHelper.GetWord(db, "SClickForMoreInfo", "main", lang.ToString()) ?? "";
                return;
            }

            var strippedHtml = Html.StripAllHtml(lookupP15a.Text);
            PodmTunelTip = strippedHtml;
        }

        /// <summary>
        /// The result comes from two passes. The P19 codes are read in order, and each recognized
        /// code overwrites result, so the last recognized one wins. An unrecognized code keeps the
        /// earlier value, because result is not reset. After that, a class "1" item (P3a == "1")
        /// may overwrite result from its P3b prefix. For example, P19 "S16 S21" gives "500 kg",
        /// then the localized "SAlways" word together with the SDNVHint tip. If P3b is then "1.3G",
        /// the final value is "50 kg".
        /// </summary>
        internal void GetPodmDozorNadVoz(PellatoContext db, Zenrenex item, LanguageCode lang)
        {
            PodmDozorNadVozTip = null;
            string result = null;

            if (!string.IsNullOrEmpty(item.P19))
            {
                foreach (var p19item in Splitter.GetP19Items(item?.P19))
                {
                    if (p19item == "S8")
                    {
                        result = "2000 kg";
                    }
                    else if (p19item == "S14" || p19item == "S15")
                    {
                        result = DbHelper.GetWord(db, "SAlways", "main", lang.ToString());
                    }
                    else if (p19item == "S16")
                    {
                        result = "500 kg";
                    }
                    else if (p19item == "S17")
                    {
                        result = "1000 kg";
                    }
                    else if (p19item == "S18")
                    {
                        result = "2000 kg";
                    }
                    else if (p19item == "S19")
                    {
                        result = "5000 kg";
                    }
                    else if (p19item == "S20")
                    {
                        result = "10000 kg / 3000 l";
                    }
                    else if (p19item == "S22")
                    {
                        result = "5000 kg / 3000 l";
                    }
                    else if (p19item == "S23")
                    {
                        result = "3000 kg / 3000 l";
                    }
                    else if (p19item == "S24")
                    {
                        result = "100 kg";
                    }
                    else if (p19item == "S21")
                    {
                        PodmDozorNadVozTip = DbHelper.GetWord(db, "SDNVHint", "main", lang.ToString());
                        result = DbHelper.GetWord(db, "SAlways", "main", lang.ToString());
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        PodmDozorNadVoz = result;
                    }
                }
            }

            if (!string.IsNullOrEmpty(item.P3b) && item.P3a == "1")
            {
                if (Common.Substring(item.P3b, 0, 3) == "1.1")
                {
                    result = "0 kg";
                }
                else if (Common.Substring(item.P3b, 0, 3) == "1.2")
                {
                    result = "0 kg";
                }
                else if (Common.Substring(item.P3b, 0, 4) == "1.3C")
                {
                    result = "0 kg";
                }
                else if (Common.Substring(item.P3b, 0, 3) == "1.3")
                {
                    result = "50 kg";
                }
                else if (Common.Substring(item.P3b, 0, 3) == "1.4" && Constants.DozorNadVozidly.Contains(item.Un))
                {
                    result = "0 kg";
                }
                else if (Common.Substring(item.P3b, 0, 3) == "1.4")
                {
                    result = "50 kg";
                }
                else if (Common.Substring(item.P3b, 0, 3) == "1.5")
                {
                    result = "0 kg";
                }
                else if (Common.Substring(item.P3b, 0, 3) == "1.6")
                {
                    result = "50 kg";
                }
            }

            // Assigned unconditionally. When neither P19 nor P3b matched anything, this sets the
            // property to null.
            PodmDozorNadVoz = result;
        }

        internal void GetKusPokynyProBaleniItems(Zenrenex item)
        {
            // All six lists are emptied and disabled first, so an item with an empty P8 shows
            // nothing rather than the previous item's entries.
            KusVelkeNadoby.Clear();
            KusVelkeNadobyEnabled = false;
            KusTlakoveNadoby.Clear();
            KusTlakoveNadobyEnabled = false;
            KusVelkeObaly.Clear();
            KusVelkeObalyEnabled = false;
            KusObalyZJemnPlechu.Clear();
            KusObalyZJemnPlechuEnabled = false;
            KusObalyANadoby.Clear();
            KusObalyANadobyEnabled = false;
            KusVizOdkazy.Clear();
            KusVizOdkazyEnabled = false;


            if (string.IsNullOrEmpty(item?.P8))
            {
                return;
            }

            if (Regexes.VizZenrenexChapters.IsMatch(item.P8))
            {
                // In the reference form, the text "viz" and every letter "a" are removed, and the
                // rest is split on spaces. All resulting pieces go to KusVizOdkazy.
                var items = Common.Split(item.P8.Replace("viz", string.Empty).Replace("a", string.Empty), ' ');

                foreach (var itemttt in items)
                {
                    KusVizOdkazy.Add(itemttt);
                    KusVizOdkazyEnabled = true;
                }

                return;
            }

            // Otherwise P8 is split on runs of non-alphanumeric characters. Each token is sorted
            // by its prefix, and tokens with other prefixes are ignored.
            var splittedP8 = Common.SplitWithRegex(item.P8, "[^a-zA-Z0-9]+");

            foreach (var item_ in splittedP8)
            {
                if (item_.StartsWith("IBC"))
                {
                    KusVelkeNadoby.Add(item_);
                    KusVelkeNadobyEnabled = true;
                }
                else if (item_.StartsWith("PR"))
                {
                    KusTlakoveNadoby.Add(item_);
                    KusTlakoveNadobyEnabled = true;
                }
                else if (item_.StartsWith("LP"))
                {
                    KusVelkeObaly.Add(item_);
                    KusVelkeObalyEnabled = true;
                }
                else if (item_.StartsWith("R"))
                {
                    KusObalyZJemnPlechu.Add(item_);
                    KusObalyZJemnPlechuEnabled = true;
                }
                else if (item_.StartsWith("P"))
                {
                    KusObalyANadoby.Add(item_);
                    KusObalyANadobyEnabled = true;
                }
            }
        }

        internal void GetKusStandardKapalinaEnabled(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
        {
            // AsEnumerable makes the filter run in memory over every T411196 row. ObalSkup and P4
            // are both wrapped in slashes, so only whole groups match. ObalSkup "I/II" becomes
            // "/I/II/", which contains "/II/" for P4 "II" but not "/III/" for P4 "III".
            KusStandardKapalinaEnabled = db.T411196.AsEnumerable().Any(a =>
                a.Version == version.Code &&
                a.Un == item.Un &&
                a.Trida == item.P3a &&
                a.KlasKod == item.P3b &&
                $"/{a.ObalSkup}/".Contains($"/{item.P4}/"));
        }

        internal void GetKusTypVozidla1And2(Zenrenex item, bool isNoTransport)
        {
            // Both flags stay off if P10 names any of BK1, BK2 or BK3, or if isNoTransport is set.
            // Otherwise they need P14 == "EX" or "V2" in P16.
            var isZenrenexChapter = Common.Contains(item.P10, "BK1", false) || Common.Contains(item.P10, "BK2", false) ||
                               Common.Contains(item.P10, "BK3", false);

            var enabled = item.P14 == "EX" || Common.Contains(item.P16, "V2", false);

            KusTypVozidla1Enabled = !isZenrenexChapter && enabled && !isNoTransport;
            KusTypVozidla2Enabled = !isZenrenexChapter && enabled && !isNoTransport;
        }

        internal void GetPreprBkItems(string p10)
        {
            // The three flags are independent, so P10 may enable several of them at once.
            PreprKontejnerSPlachtouEnabled = Common.Contains(p10, "BK1", false);
            PreprUzavrenyKontejnerEnabled = Common.Contains(p10, "BK2", false);
            PreprFlexibilniKontejnerEnabled = Common.Contains(p10, "BK3", false);
        }

        internal void GetCistTypCistVoz(PellatoContext db, string p14, LanguageCode lang)
        {
            var tankData = HtmlTemplateCreator.CreateTankCarType(db, p14);

            // The description is shown as text and enables the field when it is non-empty. The
            // tank data's Value becomes the tooltip.
            CistTypCistVoz = tankData.Description;
            CistTypCistVozEnabled = !string.IsNullOrEmpty(tankData.Description);
            CistTypCistVozTip = tankData.Value;
        }

        internal void GetCistKodovaniCist(PellatoContext db, string p12, bool isNoTransport, LanguageCode lang)
        {
            // Only the first two P12 items are used. A missing item leaves its field null and
            // disabled, with no tip, and any further items are ignored.
            var p12Items = Splitter.GetP12Items(p12);

            var firstItem = p12Items.Length > 0 ? p12Items[0] : null;
            var secondItem = p12Items.Length > 1 ? p12Items[1] : null;

            CistKodovaniCist1 = firstItem;
            CistKodovaniCist2 = secondItem;

            CistKodovaniCist1Enabled = firstItem != null && !isNoTransport;
            CistKodovaniCist2Enabled = secondItem != null && !isNoTransport;

            CistKodovaniCist1Tip = firstItem != null ? TankCodes.GetTankCodeTip(db, firstItem, lang, Environment.NewLine) : null;
            CistKodovaniCist2Tip = secondItem != null ? TankCodes.GetTankCodeTip(db, secondItem, lang, Environment.NewLine) : null;
        }

        private void GetCistZkusTlakyAHmotEnabled(PellatoContext db, string un, ZenrenexVersion version, LanguageCode lang)
        {
            // Enabled when at least one ZkusTlak row exists for this UN number in this version.
            CistZkusTlakyAHmotEnabled = db.ZkusTlak.Any(a => a.Version == version.Code && a.Un == un);
        }

        internal void GetCistPokProPremCist(string p10, bool isNoTransport)
        {
            if (string.IsNullOrEmpty(p10))
            {
                CistPokProPremCist = null;
                CistPokProPremCistEnabled = false;
                return;
            }

            // "(M)" is remembered, then removed together with BK1 to BK3, and the text is trimmed.
            // "(M)" is appended again at the end unless the rest is a "viz" reference. For
            // example, "(M) TU14 BK2" becomes "(M)TU14 BK2", then "TU14", and is shown as "TU14
            // (M)". A bare "(M)" gives " (M)".
            var majetekVozu = p10.Contains("(M)");
            p10 = p10.Replace("(M) ", "(M)");
            p10 = p10.Replace("(M)", "");
            p10 = p10.Replace("BK1", "");
            p10 = p10.Replace("BK2", "");
            p10 = p10.Replace("BK3", "");
            p10 = p10.Trim();

            //if contains chapter link "viz 6.1.2, 6.1.3 or 6.1.4"
            if (p10.Contains("viz"))
            {
                CistPokProPremCist = p10;
            }
            else
            {
                CistPokProPremCist =
                    majetekVozu ?
                        p10 + " (M)"
                        : p10;
            }

            // Enabled when text remains or "(M)" was present, unless isNoTransport is set.
            CistPokProPremCistEnabled = (!string.IsNullOrEmpty(p10) | majetekVozu) && !isNoTransport;
        }

        internal void GetImdg(PellatoContext db, string un, string p4, ZenrenexVersion version, LanguageCode lang)
        {
            //Simple justification: IMDG P4 is the same as ZENRENEX P5
            var imdg = (from i in db.Imdg
                        from it in db.ImdgTexty.Where(a => a.ImdgId == i.Id && a.Lang == lang.ToString()).DefaultIfEmpty()
                        where i.Version == version.Code && i.Un == un && i.P5 == p4
                        select new
                        {
                            i.P3,
                            i.P4,
                            i.P5,
                            i.P7,
                            i.P15,
                            it.P17 //Note
                        }).FirstOrDefault();

            ImdgTrida = imdg?.P3;
            ImdgVedlNebezp = imdg?.P4;
            ImdgObalSkup = imdg?.P5;

            // Reset here because the two properties below are set only when their source text is
            // non-empty.
            ImdgOmezMnoz = null;
            ImdgNote = null;

            var imdgP7 = imdg?.P7;

            if (!string.IsNullOrEmpty(imdgP7))
            {
                ImdgOmezMnoz = DbHelper.TranslateConjunctions(db, imdgP7, "IMDG", lang.ToString());
            }

            ImdgEms = imdg?.P15;

            var imdgNote = imdg?.P17;

            if (!string.IsNullOrEmpty(imdgNote))
            {
                // The note is stored encrypted and is decrypted only for display.
                ImdgNote = Cryptor.Decrypt(imdgNote);
            }
        }
    }

    #endregion
}
