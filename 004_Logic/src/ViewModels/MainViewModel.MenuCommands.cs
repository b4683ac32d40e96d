/*
 * Menu and side-bar commands for the main view model, exposed through CommunityToolkit's
 * RelayCommand so each private method becomes a bindable command. Most commands read
 * CurrentZenrenex or Versioner.CurrentVersion once, give up quietly when IsInputInvalid rejects
 * the value, then either build HTML and push it through _navigator or send a CommunicatorMessage
 * to the browser side. CreateMatterInfo is shared by the print, DOCX and PDF commands, and it
 * returns null as the signal that nothing should be shown or exported. Short-lived database
 * contexts are opened per command and disposed before or just after the page is pushed.
 */
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.Config;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Localization;
using Logic.Processors;
using Logic.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TextCopy;

namespace Logic.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        #region Menu_Commands

        /// <summary>
        /// Shows the matter summary in the basic HTML view; the false argument is the same flag the
        /// other non-printable views pass.
        /// </summary>
        [RelayCommand]
        private async Task MenuPrint()
        {
            // A null result means CreateMatterInfo rejected the current matter, so nothing is
            // pushed.
            string html = await CreateMatterInfo();
            if (html == null) return;
            // The file name comes from the localized template filled with the matter's UN number,
            // so print, DOCX and PDF all share one naming rule.
            string fileName = string.Format(Gen.matterInfo_filenameTemplate, CurrentZenrenex.Un);
            await NavigatorService.PushBasicHtmlViewAsync(html, fileName, false);
        }

        /// <summary>
        /// Same pipeline as MenuPrint, but ReportUtils asks for a target path and converts the HTML
        /// to DOCX there.
        /// </summary>
        [RelayCommand]
        private async Task MenuExportDocx()
        {
            string html = await CreateMatterInfo();
            if (html == null) return;
            string fileName = string.Format(Gen.matterInfo_filenameTemplate, CurrentZenrenex.Un);
            await ReportUtils.GetPathAndExportHtmlToDocxAsync(html, fileName);
        }

        /// <summary>
        /// Same pipeline again, ending in a PDF export instead of DOCX.
        /// </summary>
        [RelayCommand]
        private async Task MenuExportPdf()
        {
            string html = await CreateMatterInfo();
            if (html == null) return;
            string fileName = string.Format(Gen.matterInfo_filenameTemplate, CurrentZenrenex.Un);
            await ReportUtils.GetPathAndExportHtmlToPdfAsync(html, fileName);
        }

        /// <summary>
        /// Builds the full matter summary as HTML. All work is synchronous and the result is
        /// wrapped with Task.FromResult, so callers can await it like the other commands.
        /// </summary>
        internal Task<string> CreateMatterInfo()
        {
            // Takes CurrentZenrenex once, so every column read and database lookup below uses the same
            // substance even if the selection changes meanwhile.
            var currentZenrenex = CurrentZenrenex;
            // An invalid matter yields a completed task with a null result, which each caller
            // checks before going on.
            if (this.IsInputInvalid(currentZenrenex))
                return Task.FromResult<string>(null);

            // Version and language come from the settings rather than from Versioner, and they are
            // passed to the lookups that take them explicitly.
            var version = _settings.GetPrefferedVersion();
            var lang = _settings.PrefferedLanguage.Value;
            var rule = StaticConfig.Rule;

            // The using declaration keeps the context alive until the method returns, which covers
            // every HtmlTemplateCreator call in the initializer and the Transform call below.
            using var db = DbHelper.GetContext();

            // Localized captions are read through this closure from the "main" section, in the
            // language of CurrentLanguage at the moment each call runs.
            Func<string, string, string> getWord = (name, section) => DbHelper.GetWord(db, name, section, CurrentLanguage.ToString());
            // FirstOrDefault leaves chem null when no chemical row matches the version and
            // LatkaId, and the ?. accesses below then leave Cas and the R and S sentences null.
            var chem = db.Chem.Where(a => a.Version == CurrentZenrenexVersion.Code && a.LatkaId == currentZenrenex.LatkaId).FirstOrDefault();

            // Tunnel, tank-vehicle type and ERG sections are shown only when the active rule is
            // ZENRENEX. The P13, P17, P18 and P19 columns are picked per rule through the GetP*
            // helpers.
            var model = new MatterInfoModel()
            {
                MatterNameTitle = getWord("SMatterName", "main"),
                MatterName = GenHeader,
                MatterClassTitle = ZenrenexTridaTitle,
                MatterClass = ZenrenexTrida,
                MatterClassCodeTitle = ZenrenexKlasKodTitle,
                MatterClassCode = ZenrenexKlasKod,
                MatterCaseClassTitle = ZenrenexObalSkupTitle,
                MatterCaseClass = ZenrenexObalSkup,
                MatterDangerIdentifierTitle = getWord("SDangerMatterIdentifier", "main"),
                MatterDangerIdentifier = ZenrenexKemlKod,
                MatterUnTitle = BrineTroCisloTitle,
                MatterUn = BrineTroCislo,
                SafetyMarksTitle = ZenrenexBezpAJineZnackyTitle,
                SafetyMarks = ZenrenexBezpAJineZnackyImages.Select(a => a.ImagePath).ToList(),
                CasTitle = getWord("SCAS", "main"),
                Cas = chem?.Cas,
                RSentencesTitle = getWord("SRSentences", "main"),
                RSentences = chem?.DsdR,
                SSentencesTitle = getWord("SSSentences", "main"),
                SSentences = chem?.DsdS,
                UnderlimitTitle = ZenrenexPodlMnozTitle,
                Underlimit = ZenrenexPodlMnoz,
                LimitQuantityTitle = ZenrenexOmezMnozTitle,
                LimitQuantity = HtmlTemplateCreator.CreateOmezMnozTable(db, currentZenrenex.P7, true),
                VynMnozTitle = ZenrenexVynMnozTitle,
                VynMnoz = HtmlTemplateCreator.CreateVynMnoTable(db, currentZenrenex.P7b),
                SpecialLawTitle = ZvlUstObecneTitle,
                SpecialLaw = HtmlTemplateCreator.CreateZvlUstan(db, currentZenrenex.P6, currentZenrenex.P8),
                PokProBalTitle = KusPokynyProBaleniTitle,
                PokProBal = HtmlTemplateCreator.CreateAllPokynyProBaleni(db, currentZenrenex.P8),
                SpecialLawCaseTitle = KusZvlUstanProObalyTitle,
                SpecialLawCase = HtmlTemplateCreator.CreateZvlUstanObaly(db, currentZenrenex.P9a, currentZenrenex.P8, version, lang),
                LawCommonPackTitle = KusUstanOSpolBalTitle,
                LawCommonPack = HtmlTemplateCreator.CreateUstanOSpolBal(db, currentZenrenex.P9b),
                TunnelsVisible = rule.Type == RuleNum.ZENRENEX,
                TunnelsTitle = PodmTunelTitle,
                Tunnels = HtmlTemplateCreator.CreateTunnelInfo(db, currentZenrenex.P15a),
                PokProPremCistTitle = CistPokProPremCistTitle,
                PokProPremCist = new StringPairDto { Description = currentZenrenex.P10, Value = HtmlTemplateCreator.CreateTankCodeByP10(db, currentZenrenex.P10) },
                SpecialLawPremCistTitle = CistZvlUstanOPremCistTitle,
                SpecialLawPremCist = HtmlTemplateCreator.CreateSpecialLawMovableTanks(db, currentZenrenex.P11),
                TankCodeDescriptionsTitle = CistKodovaniCistTitle,
                TankCodeDescriptions = HtmlTemplateCreator.CreateTankCodeDescriptions(db, currentZenrenex.P12),
                SpecialLawTanksTitle = CistZvlUstanProCistTitle,
                SpecialLawTanks = HtmlTemplateCreator.CreateSpecialLawTanks(db, currentZenrenex.GetP13(rule)),
                TankCarTypeVisible = rule.Type == RuleNum.ZENRENEX,
                TankCarTypeTitle = CistTypCistVozTitle,
                TankCarType = HtmlTemplateCreator.CreateTankCarType(db, currentZenrenex.P14),
                SpecialLawPieceTransferTitle = KusZvlUstanProPreprKusTitle,
                SpecialLawPieceTransfer = HtmlTemplateCreator.CreateSpecialLawPieceTransfer(db, currentZenrenex.P16),
                SpecialLawFreeMattersTitle = PreprZvlUstanProLatkyVolLozTitle,
                SpecialLawFreeMatters = HtmlTemplateCreator.CreateSpecialLawFreeMatters(db, currentZenrenex.GetP17(rule)),
                SpecialLowLoadUnloadManipulationTitle = ZvlUstNaklVyklManTitle,
                SpecialLowLoadUnloadManipulation = HtmlTemplateCreator.CreateSpecialLowLoadUnloadManipulation(db, currentZenrenex.GetP18(rule)),
                SpecialLawTransportTitle = getWord("SCarZUPPTiskZENRENEX", "main"),
                SpecialLawTransport = HtmlTemplateCreator.CreateSpecialLawTransport(db, currentZenrenex.GetP19(rule)),
                MdsTitle = getWord("SMDHint", "main"),
                Mds = string.Join(", ", GetMdsByZenrenexAndState(db, currentZenrenex, version, lang)),
                ErgsVisible = rule.Type == RuleNum.ZENRENEX,
                ErgsTitle = getWord("SERGHint", "main"),
                Ergs = string.Join(", ", GetErgsForMatter(db, version, currentZenrenex, lang)),
                ImdgNoteTitle = getWord("SIMDG17Hint", "main"),
                ImdgNote = ImdgNote,
            };

            // Every HtmlTemplateCreator helper in the initializer runs even when a Visible flag is
            // false; the flags only tell the template whether to render a section.
            var result = new MatterInfoTemplate(model).Transform();

            // Mds and Ergs above are joined with ", ", so an empty lookup gives an empty string
            // rather than null.
            return Task.FromResult(result);
        }
        #endregion Menu_Commands

        #region Top_Menubar
        [RelayCommand]
        private async Task MenuSettings()
        {
            await _navigator.PushSettings();
        }

        [RelayCommand]
        private async Task MenuAbout()
        {
            await _navigator.PushAbout();
        }

        /// <summary>
        /// Opens the help file for the UI language with the system's default program.
        /// </summary>
        [RelayCommand]
        private void MenuHelp()
        {
            // With no Languager or current language the default code is passed, and
            // GetHelpFilePath decides which file that means.
            string helpFilePath = _settings.GetHelpFilePath(Languager?.CurrentLanguage?.Code ?? default);
            // A null path is only logged, so the command does nothing visible.
            if (helpFilePath == null)
            {
                _logger.LogError("Help file path is null, can't open help");
                return;
            }

            _fileHandler.OpenFileWithDefaultProgram(helpFilePath);
        }

        #endregion Top_Menubar

        #region Left_Menubar
        /// <summary>
        /// IsBusy stops a second click from pushing another notes page while the first push is
        /// still awaited.
        /// </summary>
        [RelayCommand]
        private async Task MatterNotes()
        {
            // IsBusy is reset only after the navigation completes.
            if (IsBusy) return;
            IsBusy = true;
            await _navigator.PushMatterNotes();
            IsBusy = false;
        }

        /// <summary>
        /// Opens the notes page with a prefilled column text built from the given matter.
        /// </summary>
        [RelayCommand]
        private async Task MatterNotesAndAdd(DecryptableZenrenex matter)
        {
            if (IsBusy) return;
            IsBusy = true;
            // For Un "1203" the prefill reads "UN 1203 " followed by the current GenHeader text.
            string inputForColumn = $"UN {matter.Un} {GenHeader}";
            await _navigator.PushMatterNotes(inputForColumn);
            IsBusy = false;
        }

        #region Predpisy_Md_Erg_Obaly
        /// <summary>
        /// Asks the browser side to open a regulation chapter for the current version and language.
        /// </summary>
        [RelayCommand]
        private async Task Predpisy(string predpis)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            // Md, Erg and Obaly below follow the same pattern and differ only in the
            // BrowserLinkType they send.
            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, predpis, true));
            _logger.LogDebug("Sending message " + predpis + " as a Kapitola");
        }

        [RelayCommand]
        private async Task Md(string md)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Md, version, Lang, md, true));
            _logger.LogDebug("Sending message " + md + " as a Md");
        }

        [RelayCommand]
        private async Task Erg(string erg)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Erg, version, Lang, erg, true));
            _logger.LogDebug("Sending message " + erg + " as a Erg");
        }

        [RelayCommand]
        private async Task Obaly(string obal)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Obal, version, Lang, obal, true));
            _logger.LogDebug("Sending message " + obal + " as a Obal");
        }

        /// <summary>
        /// Needs only the language, so it has no version check.
        /// </summary>
        [RelayCommand]
        private async Task Podlimit()
        {
            await _navigator.PushPodlimitAsync(Lang);
        }

        [RelayCommand]
        private async Task Prevodnik()
        {
            await _navigator.PushPrevodnikAsync(Versioner.CurrentVersion, Lang);
        }

        /// <summary>
        /// The null-conditional lets the synonym page open with a null UN when no matter is
        /// selected.
        /// </summary>
        [RelayCommand]
        private async Task GenSynonymaClick()
        {
            await _navigator.PushSynonymAsync(Lang, Versioner.CurrentVersion, CurrentZenrenex?.Un);
        }

        /// <summary>
        /// Copies the displayed matter header, not the UN number, to the clipboard.
        /// </summary>
        [RelayCommand]
        private void CopyMatterName()
        {
            ClipboardService.SetText(GenHeader);
        }
        #endregion Predpisy_Md_Erg_Obaly

        #region Switching_Between_Matters
        [RelayCommand]
        private void PrevZenrenex()
        {
            // Moving back from the first item wraps to the last. If CurrentZenrenex is not in the list,
            // IndexOf gives -1, so index is -2 and the last item is chosen too.
            var index = _matterSearcher.SourceData.IndexOf(CurrentZenrenex) - 1;
            if (index >= 0)
            {
                CurrentZenrenex = _matterSearcher.SourceData[index];
                return;
            }
            CurrentZenrenex = _matterSearcher.SourceData[_matterSearcher.SourceData.Count - 1];
        }

        [RelayCommand]
        private void NextZenrenex()
        {
            // Moving forward from the last item wraps to the first. A CurrentZenrenex that is not in
            // the list gives -1 + 1 = 0, so the first item is chosen.
            var index = _matterSearcher.SourceData.IndexOf(CurrentZenrenex) + 1;
            // Count is checked here, so an index one past the end falls through to the wrap below.
            if (index < _matterSearcher.SourceData.Count)
            {
                CurrentZenrenex = _matterSearcher.SourceData[index];
                return;
            }
            CurrentZenrenex = _matterSearcher.SourceData[0];
        }

        /// <summary>
        /// The search view gets AddMatterFromSearchAsync as its callback, so a pick there becomes
        /// the current matter here.
        /// </summary>
        [RelayCommand]
        private async Task Search()
        {
            await _navigator.PushSearchViewAsync(AddMatterFromSearchAsync);
        }
        #endregion Switching_Between_Matters

        #region Matter_Search
        /// <summary>
        /// Only sets CurrentZenrenex; with no asynchronous work, a completed task satisfies the
        /// callback signature.
        /// </summary>
        private Task AddMatterFromSearchAsync(DecryptableZenrenex matter)
        {
            CurrentZenrenex = matter;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens a chapter link taken from the safety marks section as a Kapitola message.
        /// </summary>
        [RelayCommand]
        private async Task ZenrenexBezpZnackyLink(string link)
        {
            var version = Versioner.CurrentVersion;
            // Both the version and the link must pass, so an empty link sends nothing.
            if (IsInputInvalid(version) || IsInputInvalid(link)) return;
            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, link, true));
            _logger.LogDebug("Sending message " + link + " as a Kapitola");
        }

        /// <summary>
        /// Limited quantity details: either a cross-reference text or the dedicated
        /// limited-quantity page.
        /// </summary>
        [RelayCommand]
        private async Task ZenrenexOmezMnozClick()
        {
            var p7 = CurrentZenrenex?.P7;
            var un = CurrentZenrenex?.Un;
            if (IsInputInvalid(p7) || IsInputInvalid(un)) return;

            // When P7 matches the VizZu pattern, its "zu" group names a special provision in
            // chapter 3.3.
            var match = Regexes.VizZu.Match(p7);
            if (match.Success)
            {
                // The section id is the captured group with an "S" prefix, for example "S" plus
                // "61" gives "S61".
                var zu = ZenrenexTexts.GetZenrenexText("3.3", $"S{match.Groups["zu"]}", Versioner.CurrentVersion, Lang);
                await _navigator.PushBasicHtmlViewAsync(zu, ZenrenexOmezMnozTitle, true, true);
            }
            else
            {
                // Without a cross-reference, the page gets the raw P7 value together with the UN
                // number.
                await _navigator.PushOmezMnozAsync(Versioner.CurrentVersion, Lang, p7, un);
            }
        }

        /// <summary>
        /// Excepted quantity details, resolved the same way as the limited quantity handler.
        /// </summary>
        [RelayCommand]
        private async Task ZenrenexVynMnozClick()
        {
            var p7b = CurrentZenrenex?.P7b;
            if (IsInputInvalid(p7b)) return;

            // Regex.Match searches anywhere in P7b, and \d{1,3} takes at most three digits, so
            // "viz ZU 123" yields "123" and "viz ZU 1234" yields "123" as well.
            var match = Regex.Match(p7b, @"viz ZU (?<value>\d{1,3})");
            if (match.Success)
            {
                var zu = ZenrenexTexts.GetZenrenexText("3.3", $"S{match.Groups["value"]}", Versioner.CurrentVersion, Lang);
                await _navigator.PushBasicHtmlViewAsync(zu, ZenrenexVynMnozTitle, true);
            }
            else
            {
                // The fallback builds the excepted quantity description from the database using
                // the raw P7b value.
                using var db = DbHelper.GetContext();
                var vynMnozInfo = HtmlTemplateCreator.CreateVynMno(db, p7b);
                await _navigator.PushBasicHtmlViewAsync(vynMnozInfo, ZenrenexVynMnozTitle, true);
            }
        }

        [RelayCommand]
        private async Task ZenrenexPodlMnozClick()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, "1.1.3.6", true));
            _logger.LogDebug("Sending message 1.1.3.6 as a Kapitola");
        }

        /// <summary>
        /// Shows the fixed text section 1.10.3.1.2 from chapter 1.10, independent of the matter.
        /// </summary>
        [RelayCommand]
        private async Task ZenrenexVysoceRizNebVeciClick()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            var text = ZenrenexTexts.GetZenrenexText("1.10", "1.10.3.1.2", version, Lang);
            await _navigator.PushBasicHtmlViewAsync(text, ZenrenexVysoceRizNebVeciTitle, true, true);
        }

        /// <summary>
        /// Shows the special provisions built from P6 and P8 of the current matter.
        /// </summary>
        [RelayCommand]
        private async Task ZenrenexZvlastUstan()
        {
            var p6 = CurrentZenrenex?.P6;
            var p8 = CurrentZenrenex?.P8;
            // Only P6 is validated; P8 is passed on as read, possibly null.
            if (IsInputInvalid(p6)) return;

            string result;
            // The context is disposed before the await, so it is not held while the page is open.
            using (var db = DbHelper.GetContext())
            {
                result = HtmlTemplateCreator.CreateZvlUstan(db, p6, p8);
            }
            await _navigator.PushBasicHtmlViewAsync(result, ZenrenexZvlastUstanTitle, true, true);
        }

        /// <summary>
        /// Hands the current matter to the page that adds an existing entry to the transport
        /// document.
        /// </summary>
        [RelayCommand]
        private async Task ZenrenexPridatDoPreprDokl()
        {
            var zenrenex = CurrentZenrenex;
            if (IsInputInvalid(zenrenex)) return;

            await _navigator.PushNlDokladAddExistingAsync(zenrenex);
        }
        #endregion Matter_Search

        /// <summary>
        /// Wraps the single marking entry in a list, because the marking page takes a list.
        /// </summary>
        [RelayCommand]
        private async Task PodmOznaceniVozidel(OznVozDto oznaceniVozidla)
        {
            await _navigator.PushOznVozAsync(new List<OznVozDto> { oznaceniVozidla });
        }

        /// <summary>
        /// No validity check runs here, so CurrentZenrenex is passed to CreateVybavaForZenrenex as
        /// it is, even when null.
        /// </summary>
        [RelayCommand]
        private async Task PodmVybava()
        {
            var html = await HtmlTemplateCreator.CreateVybavaForZenrenex(CurrentZenrenex, Lang);
            await _navigator.PushBasicHtmlViewAsync(html, PodmVybavaTitle, false);
        }

        /// <summary>
        /// Builds a table of tunnel codes with their texts for the current version and language.
        /// </summary>
        [RelayCommand]
        private async Task PodmTunelClick()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            var model = new TunnelModel();
            using (var db = DbHelper.GetContext())
            {
                model.CodeTitle = DbHelper.GetWord(db, "STunnelsCode", "main", Lang.ToString());
                model.LimitationTitle = DbHelper.GetWord(db, "STunnelsLimitation", "main", Lang.ToString());

                // Rows follow the order of Constants.Tunnels, not the order of the database rows.
                foreach (var tunnel in Constants.Tunnels)
                {
                    // Each code is read from the "P15" lookup rows, so tunnel texts share that
                    // type with the P15 column.
                    var lookup = db.Lookup.FirstOrDefault(a => a.Version == version.Code
                                                                    && a.Lang == Lang.ToString()
                                                                    && a.Type == "P15"
                                                                    && a.Code == tunnel);
                    // A code with no lookup row for this version and language is left out instead
                    // of showing an empty text.
                    if (lookup != null)
                    {
                        model.Tunnels.Add(new StringPairDto(tunnel, lookup.Text));
                    }
                }
            }

            var html = new TunnelTemplate(model).Transform();
            await _navigator.PushBasicHtmlViewAsync(html, PodmTunelTitle, false, true);
        }

        /// <summary>
        /// Shows the written instructions text, with an optional PDF export when the bundled file
        /// exists.
        /// </summary>
        [RelayCommand]
        private async Task PodmPisPok()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            string exportablePdfFilePath = Path.Combine(_settings.DocsPath.Value, "Písemné_pokyny_ZENRENEX_2021.pdf");
            // A missing file is logged and the path is set to null, so the view still opens but
            // has no PDF to export.
            if (!File.Exists(exportablePdfFilePath))
            {
                _logger.LogError("Could not locate a file {PisPokPdfPath}", exportablePdfFilePath);
                exportablePdfFilePath = null;
            }

            string title;
            using (var db = DbHelper.GetContext())
            {
                title = DbHelper.GetWord(db, "SPPPN", "main", Lang.ToString());
            }

            // The text is section "PPPN" of chapter 5.4; the title is read separately from the
            // "main" word section.
            var text = ZenrenexTexts.GetZenrenexText("5.4", "PPPN", version, Lang);
            await _navigator.PushBasicHtmlViewAsync(text,
                                                    title,
                                                    new BasicHtmlOptions { AllowPrint = false, AllowShowChanges = true, AddLinks = true, ExportablePdfFilePath = exportablePdfFilePath });
        }

        /// <summary>
        /// The current list of safety mark images is copied with ToList before it is handed to the
        /// page.
        /// </summary>
        [RelayCommand]
        private async Task NahZapis()
        {
            var zenrenex = CurrentZenrenex;
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(zenrenex)) return;

            await _navigator.PushNahZapisViewAsync(version, ZenrenexBezpAJineZnackyImages.ToList(), zenrenex);
        }

        /// <summary>
        /// Unlike CreateMatterInfo, the P19 column here is chosen with the _ruleType field, and the
        /// helper's parts are joined into one HTML string.
        /// </summary>
        [RelayCommand]
        private async Task PodmProvoz()
        {
            var zenrenex = CurrentZenrenex;
            if (IsInputInvalid(zenrenex)) return;

            // This CreateSpecialLawTransport overload takes no database context, so no context is
            // opened for the content.
            var result = HtmlTemplateCreator.JoinParts(HtmlTemplateCreator.CreateSpecialLawTransport(zenrenex.GetP19(_ruleType)));
            string title;
            using (var db = DbHelper.GetContext())
            {
                title = DbHelper.GetWord(db, "STitleZUPP", "incode", Lang.ToString());
            }

            await _navigator.PushBasicHtmlViewAsync(result, title, true, true);
        }

        /// <summary>
        /// Collects the vehicle supervision texts either for P3a "1" or for each matching P19 code,
        /// then appends chapter 8.4.
        /// </summary>
        [RelayCommand]
        private async Task PodmDozorNadVozClick()
        {
            var zenrenex = CurrentZenrenex;
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(zenrenex)) return;

            // Splitter turns the P19 column into separate codes, which the loops below filter by
            // number.
            var p19items = Splitter.GetP19Items(zenrenex?.P19);
            var p3a = zenrenex.P3a;
            string result = "";

            #region Creator
            // Versions from 2013 take their text from chapter 8.5 via ZenrenexTexts. Older versions
            // read the same codes through DbInsertIntoMemoHtml.
            if (version.Num >= 2013)
            {
                // P3a "1" replaces all per-code texts with the single section "S1_6" and ignores
                // P19.
                if (p3a == "1")
                {
                    result += ZenrenexTexts.GetZenrenexText("8.5", "S1_6", version, Lang, false);
                }
                else
                {
                    foreach (var p19code in p19items)
                    {
                        // The number tested is Convert.ToInt32 of Common.Substring(p19code, 1, 3),
                        // so this relies on that part of each code being numeric.
                        int specLawNum = Convert.ToInt32(Common.Substring(p19code, 1, 3));
                        // Matching codes are appended in the order they appear in P19; the newer
                        // list also admits 23 and 24, so a code whose number is 23 is shown only
                        // for versions from 2013.
                        if (new[] { 8, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 }.Contains(specLawNum))
                        {
                            result += ZenrenexTexts.GetZenrenexText("8.5", p19code, version, Lang, false);
                        }
                    }
                }
            }
            else
            {
                if (p3a == "1")
                {
                    result += HtmlTemplateCreator.DbInsertIntoMemoHtml("S1_6", false, null, version, Lang, false);
                }
                else
                {
                    foreach (var p19code in p19items)
                    {
                        int specLawNum = Convert.ToInt32(Common.Substring(p19code, 1, 3));
                        // Older versions use the shorter list, which ends at 22.
                        if (new[] { 8, 14, 15, 16, 17, 18, 19, 20, 21, 22 }.Contains(specLawNum))
                        {
                            result += HtmlTemplateCreator.DbInsertIntoMemoHtml(p19code, true, null, version, Lang, false);
                        }
                    }
                }
            }

            string title;
            using (var db = DbHelper.GetContext())
            {
                title = DbHelper.GetWord(db, "STitleZUPP-DNV", "incode", Lang.ToString());
            }
            // Chapter 8.4 is appended after the per-code texts in every case, including when P3a
            // is "1" or no code matched.
            result += ZenrenexTexts.GetZenrenexText("8.4", null, version, Lang, false);
            #endregion Creator

            await _navigator.PushBasicHtmlViewAsync(result, title, true, true);
        }

        /// <summary>
        /// Always opens the fixed chapter 7.5.1 as a Kapitola message.
        /// </summary>
        [RelayCommand]
        private async Task PodmVseobUstanClick()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, "7.5.1", true));
            _logger.LogDebug("Sending message 7.5.1 as a Kapitola");
        }

        /// <summary>
        /// Loading, unloading and handling provisions from the rule-specific P18 column, chosen
        /// with _ruleType.
        /// </summary>
        [RelayCommand]
        private async Task PodmlZvlUstan()
        {
            var zenrenex = CurrentZenrenex;
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(zenrenex)) return;

            // As in PodmProvoz, the helper's parts are joined into one HTML string before the
            // title is read from the "incode" section.
            var result = HtmlTemplateCreator.JoinParts(HtmlTemplateCreator.CreateSpecialLowLoadUnloadManipulation(zenrenex.GetP18(_ruleType)));
            string title;
            using (var db = DbHelper.GetContext())
            {
                title = DbHelper.GetWord(db, "STitleZUNVM", "incode", Lang.ToString());
            }

            await _navigator.PushBasicHtmlViewAsync(result, title, true, true);
        }

        /// <summary>
        /// Gets the same copied image list and matter as NahZapis, but opens the mixed-loading
        /// prohibition page.
        /// </summary>
        [RelayCommand]
        private async Task PodmZakazSpolNaklClick()
        {
            var zenrenex = CurrentZenrenex;
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(zenrenex)) return;

            await _navigator.PushSpolNaklViewAsync(version, ZenrenexBezpAJineZnackyImages.ToList(), zenrenex);
        }
        #endregion Left_Menubar
    }
}
