/*
 * Turns regulatory field values into localized HTML fragments or lists of description and value
 * pairs. Each builder reads titles through DbHelper.GetWord and section texts through
 * ZenrenexTexts, fills a template model and renders it with Transform, sometimes passing the HTML
 * through LinkCreator.AddLinks. The logger and settings resolved in the static constructor are
 * shared by the methods; the settings supply the image folders, the preferred version and the
 * preferred language. Version numbers pick the path: below 2011 or 2013, several builders fall
 * back to the Lookup table through DbInsertIntoMemoHtml, while newer versions read numbered
 * sections. JoinParts flattens a result list into one string.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Processors;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.Helpers;

    /// <summary>
    /// Builds HTML fragments from localized texts. Methods that take an PellatoContext use the
    /// caller's context and don't dispose it. Their companion overloads open and dispose their own.
    /// Most of the public builders read the preferred version and language on every call, so the
    /// output follows the settings in effect at that moment.
    /// </summary>
    public static class HtmlTemplateCreator
    {
        private static readonly ILogger _logger;
        /// <summary>
        /// Resolved once for the class; the methods read its members at each call rather than
        /// storing their values.
        /// </summary>
        private static readonly IAppSettings _settings;

        /// <summary>
        /// Runs once, before the first member of the class is used. If either DI call throws, the
        /// runtime wraps the error in a TypeInitializationException, and every later use of the
        /// class fails the same way.
        /// </summary>
        static HtmlTemplateCreator()
        {
            _logger = DI.GetLogger(typeof(HtmlTemplateCreator));
            _settings = DI.Resolve<IAppSettings>();
        }

        /// <summary>
        /// Builds the full equipment sheet for one record. A shared context supplies the header,
        /// footer and three section titles; part one varies with the P5 items, part two is fixed,
        /// and part three is built only when GetEquipmentPartThreeEnabled accepts the items. The
        /// work is synchronous, so the returned task is already completed.
        /// </summary>
        public static Task<string> CreateVybavaForZenrenex(Zenrenex zenrenex, LanguageCode langu)
        {
            #region Set params
            // Null and empty P3a both end as "", so the p3a != "2" test in
            // GenerateEquipmentPartThree sees a single value for missing data.
            string p3a = zenrenex?.P3a;
            if (string.IsNullOrEmpty(p3a))
                p3a = "";
            // The enum's name is the language key that GetWord matches, and every lookup below
            // uses this string.
            string lang = langu.ToString();
            // A null zenrenex passes a null P5 to the splitter.
            string[] p5 = Splitter.GetP5Items(zenrenex?.P5);
            // The HTML image folder; GetEquipmentPreview builds the same items against
            // ImagesForAppPath instead. Path.Combine throws ArgumentNullException if this value is
            // null.
            string imagesPath = _settings.ImagesForHtmlPath.Value;
            #endregion

            var model = new EquipmentModel();

            #region Prepare model
            // One context serves all the lookups for the sheet and is disposed before rendering,
            // which works on the filled model alone.
            using (var db = DbHelper.GetContext())
            {
                model.Title = DbHelper.GetWord(db, "SCarEquipment", "main", lang);
                model.HeaderTitle = DbHelper.GetWord(db, "SEquip", "incode", lang);

                model.SoldarelLogoPath = Path.Combine(imagesPath, "soldarel_logo.svg");

                model.FooterTitleOne = DbHelper.GetWord(db, "SEquipFooter1", "incode", lang);
                model.FooterTitleTwo = DbHelper.GetWord(db, "SEquipFooter2", "incode", lang);
                model.FooterTitleThree = DbHelper.GetWord(db, "SEquipFooter3", "incode", lang);

                model.PartOneTitle = DbHelper.GetWord(db, "S1", "equipment", lang);
                // Part one gets the split P5 items because its third entry depends on them.
                model.PartOneItems = GetEqipmentPartOne(lang, p5, imagesPath, db);

                model.PartTwoTitle = DbHelper.GetWord(db, "S2", "equipment", lang);
                // Part two takes no record data: every record gets the same four entries in a
                // fixed order.
                model.PartTwoItems = GetEquipmentPartTwo(lang, imagesPath, db);

                model.PartThreeTitle = DbHelper.GetWord(db, "S3", "equipment", lang);
                // When the flag is false, GenerateEquipmentPartThree is not called, so its lookups
                // are skipped and PartThreeItems keeps whatever the model sets by default.
                model.PartThreeEnabled = GetEquipmentPartThreeEnabled(p5);
                if (model.PartThreeEnabled)
                {
                    model.PartThreeItems = GenerateEquipmentPartThree(p3a, lang, p5, imagesPath, db);
                }
            }
            #endregion
            // Transform renders synchronously; Task.FromResult only wraps the finished string.
            var template = new EquipmentTemplate(model);
            string result = template.Transform();
            return Task.FromResult(result);
        }

        /// <summary>
        /// Returns four entries, each pairing an image file in imagesPath with the localized word
        /// for keys S21 to S24 in the "equipment" group, in that order.
        /// </summary>
        private static List<EquipmentImageDto> GetEquipmentPartTwo(string lang, string imagesPath, PellatoContext db)
        {
            return new List<EquipmentImageDto>
            {
                new EquipmentImageDto(Path.Combine(imagesPath, "v99103.png"), DbHelper.GetWord(db, "S21", "equipment", lang)),
                new EquipmentImageDto(Path.Combine(imagesPath, "o99014.png"), DbHelper.GetWord(db, "S22", "equipment", lang)),
                new EquipmentImageDto(Path.Combine(imagesPath, "o99021.png"), DbHelper.GetWord(db, "S23", "equipment", lang)),
                new EquipmentImageDto(Path.Combine(imagesPath, "o99030.png"), DbHelper.GetWord(db, "S24", "equipment", lang)),
            };
        }

        /// <summary>
        /// Starts with the two fixed entries for S11 and S12, then adds the S13 entry only when
        /// GetHasEyeWash accepts the P5 items, so the list holds two or three entries.
        /// </summary>
        private static List<EquipmentImageDto> GetEqipmentPartOne(string lang, string[] p5, string imagesPath, PellatoContext db)
        {
            var result = new List<EquipmentImageDto>();

            result.Add(new EquipmentImageDto(Path.Combine(imagesPath, "p99105.png"), DbHelper.GetWord(db, "S11", "equipment", lang)));
            result.Add(new EquipmentImageDto(Path.Combine(imagesPath, "v99104.png"), DbHelper.GetWord(db, "S12", "equipment", lang)));

            var toAdd = GetHasEyeWash(p5);
            if (toAdd)
                result.Add(new EquipmentImageDto(Path.Combine(imagesPath, "ocni_sprcha.png"), DbHelper.GetWord(db, "S13", "equipment", lang)));
            return result;
        }

        /// <summary>
        /// Accepts when P5 holds none of the first set or at least one of the second. Intersect
        /// compares whole strings, so "3" does not match "3.1". Example: {"1.4"} hits the first set
        /// and misses the second, giving false; {"1.4","3"} gives true through the second set; an
        /// empty array gives true because it misses the first set.
        /// </summary>
        private static bool GetHasEyeWash(string[] p5)
        {
            var toAdd1 = !new[] { "1", "1.4", "1.5", "1.6", "2.1", "2.2", "2.3" }.Intersect(p5).Any();
            var toAdd2 = new[] { "3", "4.1", "4.2", "4.3", "5.1", "5.2", "6.1", "6.2", "6.3", "8", "9" }.Intersect(p5).Any();
            return toAdd1 || toAdd2;
        }

        /// <summary>
        /// The seven codes are the union of the two sets GenerateEquipmentPartThree tests, so part
        /// three is enabled whenever either of its groups could apply.
        /// </summary>
        private static bool GetEquipmentPartThreeEnabled(string[] p5)
        {
            return new[] { "2.3", "6.1", "3", "4.1", "4.3", "8", "9" }.Intersect(p5).Any();
        }

        /// <summary>
        /// Builds up to four entries. The S31 entry is added when P5 holds "2.3" or "6.1". S32, S33
        /// and S34 are added together when P5 holds any of "3", "4.1", "4.3", "8" or "9" and p3a is
        /// not "2". Example: P5 {"6.1","8"} with p3a "2" yields only the S31 entry. With P5 {"8"}
        /// and p3a "2", part three is enabled but this list is empty.
        /// </summary>
        private static List<EquipmentImageDto> GenerateEquipmentPartThree(
            string p3a,
            string lang,
            string[] p5,
            string imagesPath,
            PellatoContext db)
        {
            var result = new List<EquipmentImageDto>();
            var p5a = new[] { "2.3", "6.1" }.Intersect(p5).Any();
            var p5b = new[] { "3", "4.1", "4.3", "8", "9" }.Intersect(p5).Any();

            if (p5a)
                result.Add(
                    new EquipmentImageDto(
                        Path.Combine(imagesPath, "o99018.png"),
                        DbHelper.GetWord(db, "S31", "equipment", lang)));

            // A p3a of "2" suppresses all three entries of this group, even when a matching P5
            // code is present.
            if (p5b && p3a != "2")
            {
                result.Add(
                    new EquipmentImageDto(
                        Path.Combine(imagesPath, "p99015.png"),
                        DbHelper.GetWord(db, "S32", "equipment", lang)));
                result.Add(
                    new EquipmentImageDto(
                        Path.Combine(imagesPath, "p99017.png"),
                        DbHelper.GetWord(db, "S33", "equipment", lang)));
                result.Add(
                    new EquipmentImageDto(
                        Path.Combine(imagesPath, "p99016.png"),
                        DbHelper.GetWord(db, "S34", "equipment", lang)));
            }
            return result;
        }

        /// <summary>
        /// Returns the equipment data as an object instead of HTML and uses the app image folder.
        /// Unlike CreateVybavaForZenrenex, this method computes the additional items for every
        /// record; AdditionalEnabled carries the decision, and the caller has to check it.
        /// </summary>
        public static EquipmentPreview GetEquipmentPreview(Zenrenex zenrenex, LanguageCode langu)
        {
            #region Set params
            string p3a = zenrenex?.P3a;
            if (string.IsNullOrEmpty(p3a))
                p3a = "";
            string lang = langu.ToString();
            string[] p5 = Splitter.GetP5Items(zenrenex?.P5);
            string imagesPath = _settings.ImagesForAppPath.Value;
            #endregion

            #region Prepare model
            using (var db = DbHelper.GetContext())
            {
                var generalTitle = DbHelper.GetWord(db, "S1", "equipment", lang);
                var generalItems = GetEqipmentPartOne(lang, p5, imagesPath, db);

                var perPersonTitle = DbHelper.GetWord(db, "S2", "equipment", lang);
                var perPersonItems = GetEquipmentPartTwo(lang, imagesPath, db);

                var additionalEnabled = GetEquipmentPartThreeEnabled(p5);
                var additionalTitle = DbHelper.GetWord(db, "S3", "equipment", lang);
                var additionalItems = GenerateEquipmentPartThree(p3a, lang, p5, imagesPath, db);
                // Returning inside the using block disposes the context after the object is built.
                // The item lists are already filled at that point, so they don't need the context
                // later.
                return new EquipmentPreview
                {
                    GeneralTitle = generalTitle,
                    GeneralItems = generalItems,
                    PerPersonTitle = perPersonTitle,
                    PerPersonItems = perPersonItems,
                    AdditionalEnabled = additionalEnabled,
                    AdditionalTitle = additionalTitle,
                    AdditionalItems = additionalItems
                };
            }
            #endregion
        }

        #region Embeddings

        public static Task<string> CreateSpolNakl(IEnumerable<DecryptableZenrenex> matters,
                                                  ZenrenexVersion version,
                                                  LanguageCode lang,
                                                  RuleType ruleType)
        {
            var model = new SpolNaklTableModel();
            using (var db = DbHelper.GetContext())
            {
                model.LegendAllowedTitle = DbHelper.GetWord(db, "SAllowed", "spol-nakl", lang.ToString());
                model.LegendDenyTitle = DbHelper.GetWord(db, "SDeny", "spol-nakl", lang.ToString());
                model.LegendUndecidedTitle = DbHelper.GetWord(db, "SUndecided", "spol-nakl", lang.ToString());
                // The key is "STransportDeny" with ruleType.C appended, so the word that is read
                // depends on the rule type passed in.
                model.LegendTransportDenyTitle = DbHelper.GetWord(db, "STransportDeny" + ruleType.C, "main", lang.ToString());
                var title = DbHelper.GetWord(db, "STitle", "spol-nakl", lang.ToString());
            }
            // This ZenrenexTexts overload takes no context, and these calls run after the using
            // block above has ended.
            model.Zenrenex1 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/1", version, lang);
            model.Zenrenex2 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/2", version, lang);
            model.Zenrenex3 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/3", version, lang);
            model.Zenrenex4 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/4", version, lang);

            // matters is passed on unchanged, and the generator decides how the rows are built.
            model.CompatibilityTableData = SpolNaklTableDataGenerator.GenerateCompatibilityTableData(matters);

            var template = new SpolNaklTableTemplate(model);
            var result = template.Transform();
            return Task.FromResult(result);
        }

        public static Task<string> CreateNahZapis(IEnumerable<DecryptableZenrenex> matters,
                                                  ZenrenexVersion version,
                                                  LanguageCode lang,
                                                  RuleType ruleType)
        {
            var model = new NahZapisTableModel();
            using (var db = DbHelper.GetContext())
            {
                model.LegendAllowedTitle = DbHelper.GetWord(db, "SAllowed", "spol-nakl", lang.ToString());
                model.LegendDenyTitle = DbHelper.GetWord(db, "SDeny", "spol-nakl", lang.ToString());
                model.LegendUndecidedTitle = DbHelper.GetWord(db, "SUndecided", "spol-nakl", lang.ToString());
                model.LegendTransportDenyTitle = DbHelper.GetWord(db, "STransportDeny" + ruleType.C, "main", lang.ToString());
                var title = DbHelper.GetWord(db, "STitle", "spol-nakl", lang.ToString());
            }
            model.Zenrenex1 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/1", version, lang);
            model.Zenrenex2 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/2", version, lang);
            model.Zenrenex3 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/3", version, lang);
            model.Zenrenex4 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/4", version, lang);

            model.CompatibilityTableData = NahZapisTableDataGenerator.GenerateCompatibilityTableData(matters);

            var template = new NahZapisTableTemplate(model);
            var result = template.Transform();
            return Task.FromResult(result);
        }

        #endregion

        #region Prikazy data

        #region Omezeni mnozstvi

        /// <summary>
        /// Renders the limited-quantity block for code p7, or for all codes when viewAll is set.
        /// Versions below 2011 get a table built here from the P7 rows. 2011 and later delegate to
        /// CreateOmezMnozTable with allInfo set. Both paths then add the section 3.4 text. The
        /// caller's context serves the P7 query and the word lookups.
        /// </summary>
        public static string CreateOmezMnoz(PellatoContext db, string p7, string un, bool viewAll)
        {
            #region Set Params
            string imagesPath = _settings.ImagesForHtmlPath.Value;

            var cryptor = DI.Resolve<ICryptor>();

            // StaticConfig.Rule holds the active rule; its Type and Suf select the rule-specific
            // parts below.
            var rule = StaticConfig.Rule;

            var version = _settings.GetPrefferedVersion();
            var preferredLanguage = _settings.PrefferedLanguage.Value;
            #endregion

            #region Prepare Content
            var model = new OmezMnozModel()
            {
                Id = p7,
                Un = un,

                ViewAll = viewAll,
                VersionLowerThan2011 = version.Num < 2011
            };

            if (version.Num < 2011)
            {
                model.CodeTitle = DbHelper.GetWord(db, "SCode", "limit-quantity", preferredLanguage.ToString());
                model.GroupCasesTitle = DbHelper.GetWord(db, "SGroupCases", "limit-quantity", preferredLanguage.ToString());
                model.InnerCasesTitle = DbHelper.GetWord(db, "SInnerCases", "limit-quantity", preferredLanguage.ToString());
                model.InnerCaseTitle = DbHelper.GetWord(db, "SInnerCase", "limit-quantity", preferredLanguage.ToString());
                model.PieceTitle = DbHelper.GetWord(db, "SPiece", "limit-quantity", preferredLanguage.ToString());

                // Both queries project the same columns and differ only in the Name == p7 filter.
                // The ?? inside the projection turns null columns into "", so every DTO field is a
                // non-null string.
                var items =
                    viewAll ? db.P7
                           .Where(a => a.Version == version.Code)
                           .OrderBy(a => a.Poradi)
                           .Select(a => new P7Dto
                            {
                                Name = a.Name ?? "",
                                Pozn = a.Pozn ?? "",
                                SoVo = a.SoVo ?? "",
                                SoKus = a.SoKus ?? "",
                                VoVo = a.VoVo ?? "",
                                VoKus = a.VoKus ?? ""
                            })
                            :
                            db.P7
                           .Where(a => a.Version == version.Code && a.Name == p7)
                           .OrderBy(a => a.Poradi)
                           .Select(a => new P7Dto
                            {
                                Name = a.Name ?? "",
                                Pozn = a.Pozn ?? "",
                                SoVo = a.SoVo ?? "",
                                SoKus = a.SoKus ?? "",
                                VoVo = a.VoVo ?? "",
                                VoKus = a.VoKus ?? ""
                            });

                // ToList runs the query. The loop then rewrites the four quantity fields on these
                // in-memory DTOs, not on database rows.
                model.Items = items.ToList();
                foreach (var item in model.Items)
                {
                    // Empty fields stay "" and skip the conjunction lookup. Each non-empty field
                    // is translated on its own with the "P08" group.
                    if (!string.IsNullOrEmpty(item.SoVo))
                        item.SoVo = DbHelper.TranslateConjunctions(db, item.SoVo, "P08", preferredLanguage.ToString());
                    if (!string.IsNullOrEmpty(item.SoKus))
                        item.SoKus = DbHelper.TranslateConjunctions(db, item.SoKus, "P08", preferredLanguage.ToString());
                    if (!string.IsNullOrEmpty(item.VoVo))
                        item.VoVo = DbHelper.TranslateConjunctions(db, item.VoVo, "P08", preferredLanguage.ToString());
                    if (!string.IsNullOrEmpty(item.VoKus))
                        item.VoKus = DbHelper.TranslateConjunctions(db, item.VoKus, "P08", preferredLanguage.ToString());
                }

                // These four description titles are set for every rule type; the parts below
                // depend on the rule.
                model.WithoutExceptionTitle = DbHelper.GetWord(db, "SWithoutException", "limit-quantity", preferredLanguage.ToString());
                model.Description1Title = DbHelper.GetWord(db, "SDescription1", "limit-quantity", preferredLanguage.ToString());
                model.Description2Title = DbHelper.GetWord(db, "SDescription2", "limit-quantity", preferredLanguage.ToString());
                model.Description3Title = DbHelper.GetWord(db, "SDescription3", "limit-quantity", preferredLanguage.ToString());
                model.Description4Title = DbHelper.GetWord(db, "SDescription4", "limit-quantity", preferredLanguage.ToString());

                // The marking, LQ-denied and vehicle-sign parts exist only for ZENRENEX. Within ZENRENEX
                // they appear only when a single code is shown.
                model.RuleTypeIsZenrenex = rule.Type == RuleNum.ZENRENEX;
                if (rule.Type == RuleNum.ZENRENEX)
                {
                    if (!viewAll)
                    {
                        model.DenyLqTitle = DbHelper.GetWord(db, "SDenyLQ", "limit-quantity", preferredLanguage.ToString());
                        model.PieceMarkingImagePath = Path.Combine(imagesPath, "om_un.gif");
                        model.PieceMarkingTitle = DbHelper.GetWord(db, "SPieceMarking", "limit-quantity", preferredLanguage.ToString());
                        model.PieceMarkingMoreImagePath = Path.Combine(imagesPath, "om_lq.gif");
                        model.PieceMarkingMoreTitle = DbHelper.GetWord(db, "SPieceMarkingMore", "limit-quantity", preferredLanguage.ToString());
                    }

                    // The key is "SDescription" with rule.Suf appended, and it is set for both
                    // viewAll values.
                    model.DescriptionTitle = DbHelper.GetWord(db, "SDescription" + rule.Suf, "limit-quantity", preferredLanguage.ToString());

                    if (!viewAll)
                    {
                        model.SignCar11Title = DbHelper.GetWord(db, "SSignCar11", "main", preferredLanguage.ToString());
                        model.SignCar11ImagePath1 = Path.Combine(imagesPath, "kus.jpg");
                        model.SignCar11ImagePath2 = Path.Combine(imagesPath, "kuskont.jpg");
                    }
                }
            }
            else // >= 2011
            {
                // From 2011 on, the titles, rows and rule-specific parts above stay unset. The
                // table for p7 is rendered with allInfo true and embedded as a finished string,
                // whatever viewAll is.
                model.LimitQantityTableContent = CreateOmezMnozTable(db, p7, true);
            }


            // The language enum itself is passed here, not its string form. An empty or null text
            // turns the flag below off, so the template can leave the section out.
            model.ZenrenexTextContent = ZenrenexTexts.GetZenrenexText("3.4", "3.4", version, preferredLanguage);
            model.ZenrenexTextContentEnabled = !string.IsNullOrEmpty(model.ZenrenexTextContent);

            var template = new OmezMnozTemplate(model);
            string result = template.Transform();

            return result;
            #endregion
        }

        /// <summary>
        /// Renders the 2011-style limited-quantity table. The four column titles at the top are
        /// filled in every case. The code "0" produces only the deny title, with DenyLqEnabled set.
        /// Any other code fills Id and AllInfo, and with allInfo also the marking images and the
        /// vehicle sign texts. The caller's context serves all the word lookups.
        /// </summary>
        public static string CreateOmezMnozTable(PellatoContext db, string p7, bool allInfo)
        {
            #region Set Params
            string imagesPath = _settings.ImagesForHtmlPath.Value;

            var rule = StaticConfig.Rule;

            var preferredLanguage = _settings.PrefferedLanguage.Value;
            #endregion

            #region Prepare Content

            var model = new LimitQuantityTableModel()
            {
                GroupCases2011Title = DbHelper.GetWord(db, "SGroupCases2011", "limit-quantity", preferredLanguage.ToString()),
                InnerCases2011Title = DbHelper.GetWord(db, "SInnerCases2011", "limit-quantity", preferredLanguage.ToString()),
                InnerCaseTitle = DbHelper.GetWord(db, "SInnerCase", "limit-quantity", preferredLanguage.ToString()),
                Piece2011Title = DbHelper.GetWord(db, "SPiece2011", "limit-quantity", preferredLanguage.ToString()),
            };

            // An exact string test: "0" takes this branch, while null or "00" takes the other one.
            if (p7 == "0")
            {
                model.DenyLqTitle = DbHelper.GetWord(db, "SDenyLQ", "limit-quantity", preferredLanguage.ToString());
                model.DenyLqEnabled = true;
            }
            else
            {
                model.Id = p7;
                model.AllInfo = allInfo;
                if (allInfo)
                {
                    string img1 = null, img2 = null;
                    // Only ZENRENEX and RID get image names. With allInfo and any other rule type, img1
                    // and img2 stay null, and the vehicle sign image paths are left unset.
                    switch (rule.Type)
                    {
                        case RuleNum.ZENRENEX:
                            img1 = "kus_2011.jpg";
                            img2 = "kuskont_2011.jpg";
                            break;
                        case RuleNum.RID:
                            img1 = "vag_kusovka_lq.png";
                            img2 = "vag_kuskont_lq.png";
                            break;
                    }

                    // LanguageCode.CZ uses unprefixed file names. Any other language puts its
                    // lowercased enum name in front of the file name with no separator, so a
                    // language named AB would use "ab3.4.7.1.png".
                    string prefString = (preferredLanguage == LanguageCode.CZ ? "" : preferredLanguage.ToString().ToLower());

                    model.Marking2011ImagePath = Path.Combine(imagesPath, prefString + "3.4.7.1.png");
                    model.Marking2011Title = DbHelper.GetWord(db, "SMarking2011", "limit-quantity", preferredLanguage.ToString());
                    model.MarkingPlane2011ImagePath = Path.Combine(imagesPath, prefString + "3.4.8.1.png");
                    model.MarkingPlane2011Title = DbHelper.GetWord(db, "SMarkingPlane2011", "limit-quantity", preferredLanguage.ToString());
                    // Unlike CreateOmezMnoz, this key carries rule.Suf, so each rule type reads
                    // its own sign title.
                    model.SignCar11Title = DbHelper.GetWord(db, "SSignCar11" + rule.Suf, "main", preferredLanguage.ToString());
                    // The null checks keep Path.Combine, which throws on a null part, from running
                    // when the rule type set no image name.
                    model.SingCar11Image1Path = img1 == null ? null : Path.Combine(imagesPath, img1);
                    model.SingCar11Image2Path = img2 == null ? null : Path.Combine(imagesPath, img2);
                }
            }

            var template = new LimitQuantityTableTemplate(model);
            string result = template.Transform();

            #endregion

            return result;
        }

        #endregion

        #region Vyn. Mno.

        /// <summary>
        /// Full variant: the table plus the section 3.5 text.
        /// </summary>
        public static string CreateVynMno(PellatoContext db, string p7b)
        {
            return CreateVynMnoParts(db, p7b, false);
        }
        /// <summary>
        /// Table-only variant: the section 3.5 text is left out.
        /// </summary>
        public static string CreateVynMnoTable(PellatoContext db, string p7b)
        {
            return CreateVynMnoParts(db, p7b, true);
        }

        /// <summary>
        /// Fills one VynMnozModel in two steps and renders it once: the table first, then the
        /// section text unless it is omitted. Both steps get the preferred version and language
        /// read here.
        /// </summary>
        private static string CreateVynMnoParts(PellatoContext db, string p7b, bool omitZenrenexContent)
        {
            #region Set Params
            var model = new VynMnozModel();

            var version = _settings.GetPrefferedVersion();
            var preferredLanguage = _settings.PrefferedLanguage.Value;
            #endregion

            #region Prepare Content
            PrepareVynMnoTable(model, p7b, db, preferredLanguage, version);
            if (!omitZenrenexContent)
                PrepareVynMnoZenrenexContent(model, db, preferredLanguage, version);

            var template = new VynMnozTemplate(model);
            string result = template.Transform();

            return result;
            #endregion
        }

        /// <summary>
        /// Sets the column titles and their notes, then looks up p7b in Constants.VynMnozs by the
        /// string form of each Code. When nothing matches, only the titles are set and the value
        /// fields keep the model's defaults. A negative package quantity shows the localized
        /// "SVynMnoNA" word instead of a number: VnitrniObal -1 gives that word, and 0 gives "0".
        /// </summary>
        private static void PrepareVynMnoTable(VynMnozModel model,
                                               string p7b,
                                               PellatoContext db,
                                               LanguageCode lang,
                                               ZenrenexVersion version)
        {
            var naString = "";

            #region Set texts
            model.VynMnoKodTitle = DbHelper.GetWord(db, "SVynMnoKod", "main", lang.ToString());

            model.VynMnoVnitrniTitle = DbHelper.GetWord(db, "SVynMnoVnitrni", "main", lang.ToString());
            model.VynMnoVnitrniPozn = DbHelper.GetWord(db, "SVynMnoVnitrniPozn", "main", lang.ToString());

            model.VynMnoVnejsiTitle = DbHelper.GetWord(db, "SVynMnoVnejsi", "main", lang.ToString());
            model.VynMnoVnejsiPozn = DbHelper.GetWord(db, "SVynMnoVnejsiPozn", "main", lang.ToString());

            naString = DbHelper.GetWord(db, "SVynMnoNA", "main", lang.ToString());
            #endregion

            #region Set Table
            // FirstOrDefault takes the first entry whose Code text equals p7b. The match is exact
            // and case-sensitive.
            var vynMnozs = Constants.VynMnozs.FirstOrDefault(a => a.Code.ToString() == p7b);
            if (vynMnozs != null)
            {
                model.VynMnoKod = vynMnozs.Code.ToString();
                model.VynMnoVnitrni = vynMnozs.VnitrniObal < 0 ? naString : vynMnozs.VnitrniObal.ToString();
                model.VynMnoVnejsi = vynMnozs.VnejsiObal < 0 ? naString : vynMnozs.VnejsiObal.ToString();
            }
            #endregion
        }

        /// <summary>
        /// Adds the section 3.5 text, read through the caller's context.
        /// </summary>
        private static void PrepareVynMnoZenrenexContent(VynMnozModel model,
                                                    PellatoContext db,
                                                    LanguageCode lang,
                                                    ZenrenexVersion version)
        {
            model.ZenrenexContent = ZenrenexTexts.GetZenrenexText(db, "3.5", "3.5", version, lang);
        }

        #endregion

        #region Zvl. Ustan.

        /// <summary>
        /// Concatenates the texts of the P6 items. From 2013 on, each item is read from section
        /// 3.3. Earlier versions render each item's Lookup row with its bold code title. p8 goes
        /// only to the older path, and ppb is off there. The result is "" when no item has a text.
        /// </summary>
        public static string CreateZvlUstan(PellatoContext db, string p6, string p8)
        {
            #region Set Params
            var version = _settings.GetPrefferedVersion();
            var preferredLanguage = _settings.PrefferedLanguage.Value;
            #endregion

            #region Prepare Content
            var p6Items = Splitter.GetP6Items(p6);

            var matterContent = "";

            foreach (var matterID in p6Items)
            {
                // From 2013 on, texts come from section 3.3 under "S" plus the ID after
                // ZenrenexRidDifferences processing. Empty texts are dropped, and "<br><br>" is placed
                // only between non-empty ones.
                if (version.Num >= 2013)
                {
                    // The ID is adjusted for the active rule before the key is built.
                    string preparedID = ZenrenexRidDifferences.Process(matterID, StaticConfig.Rule);

                    string text = ZenrenexTexts.GetZenrenexText(db, "3.3", "S" + preparedID, version, preferredLanguage);
                    if (!string.IsNullOrEmpty(text))
                        matterContent += (!string.IsNullOrEmpty(matterContent) ? "<br><br>" : "") + text;
                }
                else
                {
                    // The older paragraphs arrive already wrapped in <p>, so no separator is added
                    // between them. An item without a Lookup row adds "".
                    matterContent += DbInsertIntoMemoHtml(db, matterID, true, p8, version, preferredLanguage);
                }
            }

            return matterContent;
            #endregion
        }

        /// <summary>
        /// Opens its own context for a single lookup and disposes it when the method returns.
        /// </summary>
        public static string DbInsertIntoMemoHtml(string id, bool title, string p8, ZenrenexVersion version, LanguageCode lang, bool ppb = false)
        {
            using var db = DbHelper.GetContext();
            var result = DbInsertIntoMemoHtml(db, id, title, p8, version, lang, ppb);
            return result;
        }

        /// <summary>
        /// Renders one Lookup entry as a paragraph, using only the first row that matches the
        /// version code, language and id. With no row the result is "". Otherwise the optional bold
        /// code title comes first, then the row text, whose presence depends on ppb and Link, and
        /// the whole is wrapped in &lt;p&gt;. Example: title on and a row coded X whose Link names
        /// a code with no row for this version and language give
        /// "&lt;p&gt;&lt;strong&gt;X&lt;/strong&gt;&lt;br&gt;&lt;/p&gt;".
        /// </summary>
        public static string DbInsertIntoMemoHtml(PellatoContext db, string id, bool title, string p8, ZenrenexVersion version, LanguageCode lang, bool ppb = false)
        {
            var table =
                db.Lookup
                .Where(a => a.Version == version.Code
                            && a.Lang == lang.ToString()
                            && a.Code == id)
                .AsNoTracking()
                .ToList();

            // Only the first row's Code, Link and Text are used; further rows with the same key
            // are ignored.
            var cond = table.Count > 0;

            string result = "";
            if (cond)
            {
                if (title)
                    result += "<strong>" + table[0].Code + "</strong><br>";

                // In ppb mode the text appears only if the row's Link equals one of the p8 items,
                // ignoring case. Otherwise the paragraph holds only the title, or nothing at all.
                // A row without a Link matches no p8 item.
                if (ppb)
                {
                    string content = "";

                    // The loop stops at the first p8 item that yields non-empty content. With no
                    // match, content stays "", and only the title, if any, is written.
                    foreach (var p8Id in Splitter.GetP8Items(p8))
                    {
                        if (table[0].Link?.ToUpper() == p8Id.ToUpper())
                        {
                            content = table[0].Text;
                        }

                        if (!string.IsNullOrEmpty(content))
                            break;
                    }

                    result += content;
                }
                else if (!string.IsNullOrEmpty(table[0].Link))
                {
                    var link = table[0].Link;
                    // A second query that only checks whether the linked code exists for the same
                    // version and language; no row is loaded.
                    if (db.Lookup.Any(
                        a => a.Version == version.Code
                             && a.Lang == lang.ToString()
                             && a.Code == link))
                    {
                        result += table[0].Text;
                    }
                }
                else
                {
                    result += table[0].Text;
                }

                // The wrap applies whenever a row exists, so with title off and no text the result
                // is "<p></p>".
                result = $"<p>{result}</p>";
            }
            return result;
        }

        #endregion

        #region BAL.VS.KOD.7.1.4.TA.

        public static string CreatePokynProBaleni(string kod)
        {
            using var db = DbHelper.GetContext();

            return CreatePokynProBaleni(db, kod);
        }
        /// <summary>
        /// Reads the section 4.1.4 text for kod with the preferred version and language, and adds
        /// nothing else.
        /// </summary>
        public static string CreatePokynProBaleni(PellatoContext db, string kod)
        {
            var params1 = _settings.GetPrefferedVersion();
            var params2 = _settings.PrefferedLanguage.Value;

            return ZenrenexTexts.GetZenrenexText(db, "4.1.4", kod, params1, params2);
        }

        #endregion

        #region Pokyny pro balení

        /// <summary>
        /// With a "viz" reference, p8 comes back as one pair with no Value. Otherwise p8 goes
        /// through Common.SplitWithRegex with a pattern that matches runs of characters other than
        /// ASCII letters and digits. Each resulting piece is paired with its section 4.1.4 text.
        /// Regex.IsMatch throws ArgumentNullException for a null p8.
        /// </summary>
        public static List<StringPairDto> CreateAllPokynyProBaleni(PellatoContext db, string p8)
        {
            var params1 = _settings.GetPrefferedVersion();
            var params2 = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();

            // The pattern has no anchors or options, so it matches lowercase "viz" anywhere in p8.
            if (Regex.IsMatch(p8, "viz"))
            {
                result.Add(new StringPairDto { Description = p8 });

                return result;
            }

            var splitted = Common.SplitWithRegex(p8, "[^a-zA-Z0-9]+");

            foreach (var split in splitted)
            {
                result.Add(new StringPairDto
                {
                    Description = split,
                    Value = ZenrenexTexts.GetZenrenexText(db, "4.1.4", split, params1, params2)
                });
            }

            return result;
        }

        #region obaly

        /// <summary>
        /// A p9a that refers to a chapter comes back as one pair with no Value. From 2011 on, the
        /// section 4.1.4 texts of all P8 items are joined into one HTML string, and each P9a item's
        /// Value is its part cut from that string by GetZenrenexPart. Older versions render each
        /// P9a item from the Lookup table in ppb mode, so a text appears only when its Link names
        /// one of the P8 items.
        /// </summary>
        public static List<StringPairDto> CreateZvlUstanObaly(PellatoContext db, string p9a, string p8, ZenrenexVersion version, LanguageCode lang)
        {
            var result = new List<StringPairDto>();
            if (GeneralZenrenex.IsTextReferingToChapter(p9a).Item1)
            {
                result.Add(new StringPairDto { Description = p9a });

                return result;
            }

            string[] p9Items = Splitter.GetP9aItems(p9a);
            string[] p8Items = Splitter.GetP8Items(p8);

            if (version.Num >= 2011)
            {
                // Select is lazy; string.Join below enumerates it once, so each P8 text is fetched
                // once.
                var bunchOfInnerHtml = p8Items.Select(a => ZenrenexTexts.GetZenrenexText(db, "4.1.4", a, version, lang));

                // The texts are joined with no separator, so a P9a part may be found in any of the
                // P8 texts.
                string allInnerHtml = string.Join(string.Empty, bunchOfInnerHtml);

                foreach (var p9Item in p9Items)
                {
                    result.Add(new StringPairDto
                    {
                        Description = p9Item,
                        Value = ZenrenexTexts.GetZenrenexPart(allInnerHtml, p9Item)
                    });
                }

            }
            else
            {
                foreach (string p9Item in p9Items)
                {
                    result.Add(new StringPairDto
                    {
                        Description = p9Item,
                        Value = DbInsertIntoMemoHtml(db, p9Item, true, p8, version, lang, true)
                    });
                }
            }
            return result;
        }

        #endregion

        #region ustan a spool bal

        public static List<StringPairDto> CreateUstanOSpolBal(string p9b)
        {
            using var db = DbHelper.GetContext();
            var result = CreateUstanOSpolBal(db, p9b);
            return result;
        }
        /// <summary>
        /// Pairs each P9b item with its text: section 4.1.10 from 2013 on, otherwise the Lookup
        /// paragraph with the bold code title. p8 is null here, which matters only in ppb mode, and
        /// ppb is off.
        /// </summary>
        public static List<StringPairDto> CreateUstanOSpolBal(PellatoContext db, string p9b)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();

            var p9BItems = Splitter.GetP9bItems(p9b);
            foreach (string p9BItem in p9BItems)
            {
                var itemToAdd = new StringPairDto { Description = p9BItem };

                if (version.Num >= 2013)
                {
                    itemToAdd.Value = ZenrenexTexts.GetZenrenexText(db, "4.1.10", p9BItem, version, lang);
                }
                else
                {
                    itemToAdd.Value = DbInsertIntoMemoHtml(
                        db,
                        p9BItem,
                        true,
                        null,
                        version,
                        lang);
                }
                result.Add(itemToAdd);
            }
            return result;
        }
        #endregion

        #region Podstatné náležitosti cisteren

        /// <summary>
        /// Reads the tank instruction for a P10 value. Items after a "viz" item, in any letter
        /// case, are looked up in section 4.1.9 and concatenated. A lone "(M)" returns the SM word.
        /// Otherwise the first item, with ASCII letters removed, is parsed as the tank number and
        /// passed to CreateTankCodeByNumber, together with whether any item is "(M)". A missing
        /// first item or a failed parse is logged and returns null.
        /// </summary>
        public static string CreateTankCodeByP10(PellatoContext db, string p10)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var p10Items = Splitter.GetP10Items(p10);

            string prepatedContent = "";
            bool containsViz = false;

            // Example: the items "A", "viz", "B", " ", "C" give the texts of "B" and "C". "A" and
            // the "viz" item itself are never looked up, because the flag is tested before it is
            // set, and the blank item is skipped.
            foreach (var p10Item in p10Items)
            {
                if (containsViz &&
                    !string.IsNullOrWhiteSpace(p10Item))
                {
                    string content1 = ZenrenexTexts.GetZenrenexText(db, "4.1.9", p10Item, version, lang);
                    prepatedContent += content1;
                }
                if (p10Item?.ToLower() == "viz")
                {
                    containsViz = true;
                }
            }
            // Once "viz" appears, this result is returned even when it is "", and the tank number
            // path is not tried.
            if (containsViz)
                return prepatedContent;

            if (p10Items.Count() == 1 &&
                p10Items.FirstOrDefault() == "(M)")
            {
                return DbHelper.GetWord(db, "SM", "instructions-for-movable-tanks", lang.ToString(), "<br>");
            }

            // Contains checks every item, so an "(M)" anywhere in the list adds the SM note, not
            // only one in first place.
            var isFirstItemM = p10Items.Contains("(M)");
            var firstItem = p10Items.FirstOrDefault();

            if (firstItem == null)
            {
                _logger.LogError("One or more variables are invalid: firstItem");
                return null;
            }

            // Example: "T11" becomes "11" and parses to 11. An item made only of letters becomes
            // "", which Convert.ToInt32 rejects with a FormatException that is caught below.
            var onlyNumber = Regex.Replace(firstItem, "[a-zA-Z]", "");
            int tankNumber;
            try
            {
                tankNumber = Convert.ToInt32(onlyNumber);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Couldn't convert tank number ({onlyNumber}) to int");
                return null;
            }

            return CreateTankCodeByNumber(db, tankNumber, version, lang, isFirstItemM);
        }

        /// <summary>
        /// Numbers 0 to 22 render the shared table filtered to that code. 23, 50 and 75 render
        /// their section 4.2 texts. Any other number, including a negative one, returns null. The
        /// table path opens its own context instead of using db.
        /// </summary>
        private static string CreateTankCodeByNumber(PellatoContext db, int tankNumber, ZenrenexVersion version, LanguageCode lang, bool m)
        {
            if (tankNumber >= 0 && tankNumber <= 22)
            {
                return CreateTankCodeLessThanT23(tankNumber, version, lang, m, false);
            }

            if (tankNumber == 23)
            {
                return CreateTankT23(db, version, lang);
            }

            if (tankNumber == 50)
            {
                return CreateTankT50(db, version, lang);
            }

            if (tankNumber == 75)
            {
                return CreateTankT75(db, version, lang);
            }

            return null;
        }

        /// <summary>
        /// Reads the section 4.2 text under partKey and renders it through SingleStringTemplate.
        /// LinkCreator.AddLinks then runs on the rendered output, not on the raw section text.
        /// </summary>
        private static string CreateTankCodeMoreThan22(PellatoContext db, string partKey, ZenrenexVersion version, LanguageCode lang)
        {
            var contentWithP6Links = ZenrenexTexts.GetZenrenexText(db, "4.2", partKey, version, lang);
            var template = new SingleStringTemplate(new SingleStringModel(contentWithP6Links));
            var contentWithTooltips = template.Transform();
            var withLinks = LinkCreator.AddLinks(contentWithTooltips);
            return withLinks;
        }

        /// <summary>
        /// Renders the table from the P10 rows of the given version, ordered by Index. With viewAll
        /// it shows all rows; otherwise it shows only the row coded "T" plus tankNumber, so 7 gives
        /// "T7". Four columns are translated with the "P10" group and then passed through
        /// GetTankCodeLink. The notes are the SM word when m is set, followed by two hint words.
        /// The rendered HTML then goes through LinkCreator.AddLinks.
        /// </summary>
        public static string CreateTankCodeLessThanT23(int tankNumber,
                                                       ZenrenexVersion version,
                                                       LanguageCode lang,
                                                       bool m,
                                                       bool viewAll)
        {
            #region Prepare Content

            var model = new PokProPremCist0Model();
            model.ViewAll = viewAll;

            using (var db = DbHelper.GetContext())
            {
                model.Header = DbHelper.GetWord(db, "SName1", "instructions-for-movable-tanks", lang.ToString(), "<br>");
                model.CodeTitle = DbHelper.GetWord(db, "SInstrNr", "instructions-for-movable-tanks", lang.ToString(), "<br>");
                model.MinPressTitle = DbHelper.GetWord(db, "SPress", "instructions-for-movable-tanks", lang.ToString(), "<br>");
                model.TankThicknessTitle = DbHelper.GetWord(db, "SMinSize1", "instructions-for-movable-tanks", lang.ToString(), "<br>");
                model.PressEquipmentTitle = DbHelper.GetWord(db, "SPressEquipment1", "instructions-for-movable-tanks", lang.ToString(), "<br>");
                model.DownSpoutTitle = DbHelper.GetWord(db, "SDownSpout1", "instructions-for-movable-tanks", lang.ToString(), "<br>");
                model.NextAllowedTitle = DbHelper.GetWord(db, "SNextAllowed", "instructions-for-movable-tanks", lang.ToString(), "<br>");

                IQueryable<T0Dto> query = db.P10
                                             .Where(a => a.Version == version.Code)
                                             .OrderBy(o => o.Index)
                                             .Select(a => new T0Dto
                                             {
                                                 Code = a.Kod,
                                                 MinPress = a.Tlak,
                                                 TankThickness = a.TloNadr,
                                                 PressEquipment = a.OdlPret,
                                                 DownSpout = a.SpodVyp,
                                                 NextAllowed = a.DalPok
                                             });

                // With viewAll set, tankNumber plays no part in the result.
                if (viewAll)
                {
                    model.Items = query.AsNoTracking().ToList();
                }
                else
                {
                    // The code is formatted without padding, so a row stored as "T07" would not
                    // match 7.
                    model.Items = query.Where(a => a.Code == string.Format("T{0}", tankNumber))
                                        .AsNoTracking()
                                        .ToList();
                }

                foreach (var item in model.Items)
                {
                    // Translation runs first, so GetTankCodeLink tests the localized text.
                    item.TankThickness = GetTankCodeLink(DbHelper.TranslateConjunctions(db, item.TankThickness, "P10", lang.ToString()));
                    item.PressEquipment = GetTankCodeLink(DbHelper.TranslateConjunctions(db, item.PressEquipment, "P10", lang.ToString()));
                    item.DownSpout = GetTankCodeLink(DbHelper.TranslateConjunctions(db, item.DownSpout, "P10", lang.ToString()));
                    item.NextAllowed = GetTankCodeLink(DbHelper.TranslateConjunctions(db, item.NextAllowed, "P10", lang.ToString()));
                }

                // The SM note is added first, so it comes before the two hints.
                if (m)
                    model.Notes.Add(DbHelper.GetWord(db, "SM", "instructions-for-movable-tanks", lang.ToString(), "<br>"));

                model.Notes.Add(DbHelper.GetWord(db, "ST1Hint1", "instructions-for-movable-tanks", lang.ToString(), "<br>"));
                model.Notes.Add(DbHelper.GetWord(db, "ST1Hintb", "instructions-for-movable-tanks", lang.ToString(), "<br>"));
            }

            string result;
            var template = new PokProPremCist0Template(model);
            result = template.Transform();
            // Links are added to the whole rendered HTML, after GetTankCodeLink has already
            // wrapped individual cells.
            var resultWithLinks = LinkCreator.AddLinks(result);

            #endregion

            return resultWithLinks;
        }

        public static string CreateTankT23(ZenrenexVersion version, LanguageCode lang)
        {
            using var db = DbHelper.GetContext();
            var result = CreateTankT23(db, version, lang);
            return result;
        }
        /// <summary>
        /// Delegates with the fixed key "T23". The T50 and T75 pairs below follow the same pattern
        /// with their own keys.
        /// </summary>
        public static string CreateTankT23(PellatoContext db, ZenrenexVersion version, LanguageCode lang)
        {
            return CreateTankCodeMoreThan22(db, "T23", version, lang);
        }
        public static string CreateTankT50(ZenrenexVersion version, LanguageCode lang)
        {
            using var db = DbHelper.GetContext();
            var result = CreateTankT50(db, version, lang);
            return result;
        }
        public static string CreateTankT50(PellatoContext db, ZenrenexVersion version, LanguageCode lang)
        {
            return CreateTankCodeMoreThan22(db, "T50", version, lang);
        }
        public static string CreateTankT75(ZenrenexVersion version, LanguageCode lang)
        {
            using var db = DbHelper.GetContext();
            var result = CreateTankT75(db, version, lang);
            return result;
        }
        public static string CreateTankT75(PellatoContext db, ZenrenexVersion version, LanguageCode lang)
        {
            return CreateTankCodeMoreThan22(db, "T75", version, lang);
        }

        /// <summary>
        /// Wraps the whole text in a link, used as both href and label, when it contains a
        /// chapter-style number: one digit, a dot, then groups of one or two digits with optional
        /// dots. The pattern is unanchored, so "see 6.7.2" matches and the entire string becomes
        /// the href. "T11" has no digit-dot pair and comes back unchanged, as do null and blank
        /// text.
        /// </summary>
        private static string GetTankCodeLink(string text)
        {
            if (!string.IsNullOrWhiteSpace(text) && Regex.IsMatch(text, @"(\d{1}\.(\d{1,2}\.*)+)"))
            {
                return $"<a href=\"{text}\">{text}</a>";
            }
            return text;
        }

        #endregion

        #region P11

        public static List<StringPairDto> CreateSpecialLawMovableTanks(string p11)
        {
            using var db = DbHelper.GetContext();
            var result = CreateSpecialLawMovableTanks(db, p11);
            return result;
        }
        /// <summary>
        /// Each P11 code is first adjusted for the active rule, and the adjusted code serves as
        /// both the Description and the key. From 2013 on, the text comes from section 4.2; earlier
        /// versions use the Lookup paragraph with the bold code title.
        /// </summary>
        public static List<StringPairDto> CreateSpecialLawMovableTanks(PellatoContext db, string p11)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();
            foreach (var code in Splitter.GetP11Items(p11))
            {
                string preparedCode = ZenrenexRidDifferences.Process(code, StaticConfig.Rule);
                var itemToAdd = new StringPairDto { Description = preparedCode };

                if (version.Num >= 2013)
                {
                    itemToAdd.Value = ZenrenexTexts.GetZenrenexText(db, "4.2", preparedCode, version, lang);
                }
                else
                {
                    itemToAdd.Value = DbInsertIntoMemoHtml(
                        db,
                        preparedCode,
                        true,
                        null,
                        version,
                        lang);
                }
                result.Add(itemToAdd);
            }
            return result;
        }

        /// <summary>
        /// Pairs each P12 item with its tank code tip in the preferred language, passing
        /// "&lt;br&gt;" to the tip builder. The version setting plays no part here.
        /// </summary>
        public static List<StringPairDto> CreateTankCodeDescriptions(PellatoContext db, string p12)
        {
            var lang = _settings.PrefferedLanguage.Value;

            var p12Items = Splitter.GetP12Items(p12);

            var resultList = new List<StringPairDto>();

            foreach (var item in p12Items)
            {
                resultList.Add(new StringPairDto { Description = item, Value = TankCodes.GetTankCodeTip(db, item, lang, "<br>") });
            }

            return resultList;
        }

        #endregion

        #region P13

        /// <summary>
        /// From 2013 on, the Value joins the section 4.3 and section 6.8 texts of the same code, in
        /// that order. Earlier versions use the Lookup paragraph.
        /// </summary>
        public static List<StringPairDto> CreateSpecialLawTanks(PellatoContext db, string p13)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();
            foreach (var code in Splitter.GetP13Items(p13))
            {
                var itemToAdd = new StringPairDto { Description = code };

                if (version.Num >= 2013)
                {
                    itemToAdd.Value = ZenrenexTexts.GetZenrenexText(db, "4.3", code, version, lang);
                    // += treats a null text as empty, so the code can be missing from either
                    // section.
                    itemToAdd.Value += ZenrenexTexts.GetZenrenexText(db, "6.8", code, version, lang);
                }
                else
                {
                    itemToAdd.Value = DbInsertIntoMemoHtml(
                        db,
                        code,
                        true,
                        null,
                        version,
                        lang);
                }
                result.Add(itemToAdd);
            }
            return result;
        }

        #endregion

        #region P15

        /// <summary>
        /// Returns a single pair: p15a and its "P15" lookup value for the preferred version code
        /// and language.
        /// </summary>
        public static StringPairDto CreateTunnelInfo(PellatoContext db, string p15a)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new StringPairDto
            {
                Description = p15a,
                Value = DbHelper.GetLookup(db, p15a, "P15", version.Code, lang.ToString())
            };
            return result;
        }

        #endregion

        #region P14

        /// <summary>
        /// Maps a P14 value to localized text. "EX" becomes a pair with null Description and null
        /// Value. "EX/II" and "EX/III" share one word. "FL" and "AT" each join two words with no
        /// separator. Any other value, null included, keeps p14 as the Description with a null
        /// Value.
        /// </summary>
        public static StringPairDto CreateTankCarType(PellatoContext db, string p14)
        {
            var lang = _settings.PrefferedLanguage.Value;

            string t = p14 == "EX" ? null : p14;

            string val = t switch
            {
                "EX/II" or "EX/III" => DbHelper.GetWord(db, "SEXII", "main", lang.ToString()),
                "FL" => DbHelper.GetWord(db, "SFL1", "main", lang.ToString()) + DbHelper.GetWord(db, "SFL2", "main", lang.ToString()),
                "OX" => DbHelper.GetWord(db, "SOX", "main", lang.ToString()),
                "AT" => DbHelper.GetWord(db, "SAT1", "main", lang.ToString()) + DbHelper.GetWord(db, "SAT2", "main", lang.ToString()),
                _ => null
            };

            var result = new StringPairDto
            {
                Description = t,
                Value = val
            };

            return result;
        }

        #endregion

        #region P16

        public static List<StringPairDto> CreateSpecialLawPieceTransfer(string p16)
        {
            using var db = DbHelper.GetContext();
            var result = CreateSpecialLawPieceTransfer(db, p16);
            return result;
        }
        /// <summary>
        /// Pairs each P16 code with its text: section 7.2 from 2013 on, otherwise the Lookup
        /// paragraph with the bold code title.
        /// </summary>
        public static List<StringPairDto> CreateSpecialLawPieceTransfer(PellatoContext db, string p16)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();
            foreach (var code in Splitter.GetP16Items(p16))
            {
                var itemToAdd = new StringPairDto { Description = code };

                if (version.Num >= 2013)
                {
                    itemToAdd.Value = ZenrenexTexts.GetZenrenexText(db, "7.2", code, version, lang);
                }
                else
                {
                    itemToAdd.Value = DbInsertIntoMemoHtml(
                        db,
                        code,
                        true,
                        null,
                        version,
                        lang);
                }
                result.Add(itemToAdd);
            }
            return result;
        }

        #endregion

        #region P17

        public static List<StringPairDto> CreateSpecialLawFreeMatters(string p17)
        {
            using var db = DbHelper.GetContext();
            var result = CreateSpecialLawFreeMatters(db, p17);
            return result;
        }
        /// <summary>
        /// Pairs P17 codes with texts. From 2013 on, a p17 that contains "viz " followed by a
        /// chapter number gives a single pair: the whole p17 and the section 4.1.4 text keyed by
        /// that chapter. Otherwise each code reads section 7.3. Earlier versions use the Lookup
        /// paragraph for each code.
        /// </summary>
        public static List<StringPairDto> CreateSpecialLawFreeMatters(PellatoContext db, string p17)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();

            // The split runs before the version check, and the chapter-reference branch does not
            // use it.
            var p17Items = Splitter.GetP17Items(p17);

            if (version.Num >= 2013)
            {
                // The chapter group takes one digit, a dot and further digit groups with optional
                // dots, so "viz 1.2.3" yields "1.2.3". Regex.Match throws ArgumentNullException
                // for a null p17.
                var vizMatch = Regex.Match(p17, @"viz (?<chapter>\d{1}\.(\d{1,2}\.*)+)");
                if (vizMatch.Success)
                {
                    var chapterKey = vizMatch.Groups["chapter"].Value;
                    result.Add(new StringPairDto
                    {
                        Description = p17,
                        Value = ZenrenexTexts.GetZenrenexText(db, "4.1.4", chapterKey, version, lang)
                    });
                }
                else
                {
                    foreach (var code in p17Items)
                    {
                        result.Add(
                            new StringPairDto
                            {
                                Description = code,
                                Value = ZenrenexTexts.GetZenrenexText(db, "7.3", code, version, lang)
                            });
                    }
                }
            }
            else
            {
                foreach (var code in p17Items)
                {
                    result.Add(new StringPairDto
                    {
                        Description = code,
                        Value = DbInsertIntoMemoHtml(
                            db,
                            code,
                            true,
                            null,
                            version,
                            lang)
                    });
                }
            }

            return result;
        }

        #endregion

        #region P18

        public static List<StringPairDto> CreateSpecialLowLoadUnloadManipulation(string p18)
        {
            using var db = DbHelper.GetContext();
            var result = CreateSpecialLowLoadUnloadManipulation(db, p18);
            return result;
        }
        /// <summary>
        /// Adds at most one reference pair, then one pair per P18 item. When Regexes.VizZu matches,
        /// the first pair holds the whole p18 and the section 3.3 text keyed "S" plus the zu group,
        /// read with the ZenrenexTexts overload that takes no context. The per-item pairs, from
        /// section 7.5, are added whether or not that match succeeded. No version split applies
        /// here.
        /// </summary>
        public static List<StringPairDto> CreateSpecialLowLoadUnloadManipulation(PellatoContext db, string p18)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var result = new List<StringPairDto>();

            var vizZuMatch = Regexes.VizZu.Match(p18);
            if (vizZuMatch.Success)
            {
                var imaCode = ZenrenexTexts.GetZenrenexText("3.3", "S" + vizZuMatch.Groups["zu"]?.ToString(), version, lang);
                result.Add(new StringPairDto
                {
                    Description = p18,
                    Value = imaCode
                });
            }
            var p18Items = Splitter.GetP18Items(p18);
            foreach (string code in p18Items)
            {
                result.Add(new StringPairDto
                {
                    Description = code,
                    Value = ZenrenexTexts.GetZenrenexText(db, "7.5", code, version, lang)
                });
            }

            return result;
        }

        #endregion

        #region P19

        public static List<StringPairDto> CreateSpecialLawTransport(string p19)
        {
            using var db = DbHelper.GetContext();
            var result = CreateSpecialLawTransport(db, p19);
            return result;
        }
        /// <summary>
        /// From 2013 on, the section depends on the active rule: RID reads 7.6, and any other rule
        /// type reads 8.5. Earlier versions use the Lookup paragraph for each code.
        /// </summary>
        public static List<StringPairDto> CreateSpecialLawTransport(PellatoContext db, string p19)
        {
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;

            var rule = StaticConfig.Rule;

            var result = new List<StringPairDto>();
            foreach (var code in Splitter.GetP19Items(p19))
            {
                var itemToAdd = new StringPairDto { Description = code };
                if (version.Num >= 2013)
                {
                    if (rule.Type == RuleNum.RID)
                    {
                        itemToAdd.Value = ZenrenexTexts.GetZenrenexText(db, "7.6", code, version, lang);
                    }
                    else
                    {
                        itemToAdd.Value = ZenrenexTexts.GetZenrenexText(db, "8.5", code, version, lang);
                    }
                }
                else
                {
                    itemToAdd.Value = DbInsertIntoMemoHtml(
                        db,
                        code,
                        true,
                        null,
                        version,
                        lang);
                }
                result.Add(itemToAdd);
            }
            return result;
        }

        #endregion

        #endregion

        #region Common

        /// <summary>
        /// Joins only the Values, separated by "&lt;br&gt;", and drops the descriptions.
        /// string.Join writes a null Value as empty, so the values "a", null and "b" give
        /// "a&lt;br&gt;&lt;br&gt;b". An empty list gives "".
        /// </summary>
        public static string JoinParts(List<StringPairDto> parts)
        {
            return string.Join("<br>", parts.Select(a => a.Value));
        }
        #endregion

        #endregion
    }
