/*
 * Fills the matter detail sections of the main view model from one decrypted record and its
 * version, then handles the link and menu commands bound to the view. Each section loader receives
 * the record, an open PellatoContext owned by the caller, the version and a no-transport flag, and
 * calls lookup helpers in the order of the numbered fields. The special-law loaders all follow one
 * pattern: a section is enabled only when its source field has text and transport is not excluded,
 * and its value is the SpecialLaw text with commas added between space-separated items. Every
 * version-dependent command first reads Versioner.CurrentVersion and stops after logging if
 * IsInputInvalid rejects it or another argument. It then either sends a Kapitola message through
 * _communicator or pushes a page through _navigator, sometimes after building HTML from database
 * texts. GetPVety and GetPVeta turn a space-separated list of hazard codes into grouped
 * precautionary sentences for the chemical page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ValueOf;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.HelperModels;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using CommunityToolkit.Mvvm.Input;
using FluentResults;
using Logic.Extensions;
using Logic.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Logic.HelperModels.Dto;
using Logic.Processors;

namespace Logic.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// Loads the header fields shared by every section, using the caller's context for all
        /// lookups.
        /// </summary>
        private void LoadMatterEssentials(DecryptableZenrenex item, ZenrenexVersion version, bool isNoTransport, PellatoContext db)
        {
            // Synonyms are enabled only when at least one Synonyma row matches both the version
            // code and the item's Un.
            GenSynonymaEnabled = db.Synonyma.Any(a => a.Version == version.Code && a.Un == item.Un);
            GenHeader = item.GetFullNameByLang(Cryptor, Lang);
            
            // 002
            ZenrenexTrida = item.P3a;
            // The raw P3a value is assigned before its lookup runs, so the lookup sees the same
            // item but can still update related fields.
            GetZenrenexTridaTip(db, version, item, Lang);

            // 003
            GetZenrenexKlasKod(db, version, item.P3a, item.P3b, Lang);

            // 004
            ZenrenexObalSkup = item.P4;
            GetZenrenexObalSkupTip(db, version, item, Lang);

            // 005
            GetZenrenexKemlKod(item, version, _ruleType, Lang, isNoTransport);

            // 006
            BrineTroCislo = item.Un;

            // 007
            GetImdg(db, item.Un, item.P4, version, Lang);

            // 008
            CheckB19AndFish(db, item, version, Lang);

            // 012
            GetPodmCheckBoxes(item, isNoTransport);
        }
        /// <summary>
        /// Loads the general section, from field 008 through 023.
        /// </summary>
        private void LoadSectionZenrenexGeneral(DecryptableZenrenex item, PellatoContext db, ZenrenexVersion version, bool isNoTransport)
        {
            // 008
            if (!item.B19AndFishMarkChecked)
            {
                // Runs only while the item's B19AndFishMarkChecked flag is false.
                CheckB19AndFish(db, item, version, Lang);
            }

            // Shares this special-law loader with LoadZenrenexSectionZvlUstan, which sets the same
            // pair of properties.
            LoadSectionZenrenex_SpecialLaw_General(item, isNoTransport);

            // 009
            GetZenrenexErg(db, version, item, Lang);

            // 010
            GetZenrenexMd(db, version, item, Lang);

            // 011
            GetZenrenexOmezMnoz(db, item.P7, Lang);
            // The limited-quantity field is enabled only when P7 has text and transport is not
            // excluded. For example, P7 empty or isNoTransport true both leave it disabled.
            ZenrenexOmezMnozEnabled = !string.IsNullOrEmpty(item.P7) && !isNoTransport;
            // zenrenex07b vynimecne mnozstvi
            GetZenrenexVynMnoz(db, version, item, Lang);
            // P7b is stored directly after the exceptional-quantity lookup has run.
            ZenrenexVynMnoz = item.P7b;

            // 013
            GetZenrenexPodlMnoz(db, version, item, Lang);
            // Enabled state depends on P15, not on anything returned by the preceding lookup.
            ZenrenexPodlMnozEnabled = !string.IsNullOrEmpty(item.P15) && !isNoTransport;

            // 020
            GetZenrenexVysoceRizNebVeci(db, item);

            // 021
            GetTransportDenyAndNo(db, item, _ruleType, Lang);

            // 022
            GetZenrenexBezpAJineZnacky(db, version, item, Lang, isNoTransport);

            // 023
            LoadPodmOznaceniVozidla(db, item, Lang, _ruleType, isNoTransport);
        }
        /// <summary>
        /// Loads the transport-conditions section. It also reuses the operation and
        /// loading/unloading special-law loaders.
        /// </summary>
        private void LoadZenrenexSectionPodm(DecryptableZenrenex item, PellatoContext db, ZenrenexVersion version, bool isNoTransport)
        {
            // Equipment is enabled unconditionally, even when isNoTransport is true.
            PodmVybavaEnabled = true;

            // 014
            GenerateEquipmentPreview(item, Lang);

            // 015
            PodmTunelEnabled = !string.IsNullOrEmpty(item.P15a) && !isNoTransport;
            PodmTunel = item.P15a;
            GetPodmTunelTip(db, version, item, Lang);

            // 017
            PodmPisPokEnabled = version.Num >= 2009;
            NahZapisEnabled = version.Num >= 2009;

            // 034
            GetPodmDozorNadVoz(db, item, Lang);
            // Reads the PodmDozorNadVoz property that GetPodmDozorNadVoz has just set, so the call
            // above must come first.
            PodmDozorNadVozEnabled = !string.IsNullOrEmpty(PodmDozorNadVoz) && !isNoTransport;

            // 035
            PodmVseobUstanEnabled = !isNoTransport;

            // 038
            PodmZakazSpolNaklEnabled = !string.IsNullOrEmpty(item.P5) && !isNoTransport;

            // Fills the operation and loading/unloading special-law fields that belong to this
            // section.
            LoadSectionZenrenex_SpecialLaw_Provoz(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_LoadUnloadManipulation(item, isNoTransport);
        }
        /// <summary>
        /// Loads the package section: packing instruction items, liquid standard, vehicle types,
        /// and three special-law blocks.
        /// </summary>
        private void LoadZenrenexSectionKus(DecryptableZenrenex item, PellatoContext db, ZenrenexVersion version, bool isNoTransport)
        {
            // 023
            GetKusPokynyProBaleniItems(item);
            // 016
            GetKusStandardKapalinaEnabled(db, version, item, Lang);

			// 024 + 025
            GetKusTypVozidla1And2(item, isNoTransport);

            LoadSectionZenrenex_SpecialLaw_SpolecenBaleni(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_PrepravaKusu(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_Obaly(item, isNoTransport);
        }
        /// <summary>
        /// Loads the bulk-carriage section from P10 plus its special-law block.
        /// </summary>
        private void LoadZenrenexSectionPrepr(DecryptableZenrenex item, PellatoContext db, ZenrenexVersion version, bool isNoTransport)
        {
            // 026
            GetPreprBkItems(item.P10);
            LoadSectionZenrenex_SpecialLaw_LatkyVolneLozene(item, isNoTransport);
        }
        /// <summary>
        /// Loads the tank section. The tank type comes from P14, tank coding from P12, and
        /// portable-tank instructions from P10.
        /// </summary>
        private void LoadZenrenexSectionCist(DecryptableZenrenex item, PellatoContext db, ZenrenexVersion version, bool isNoTransport)
        {
            // 027 
            GetCistTypCistVoz(db, item.P14, Lang);
            GetCistKodovaniCist(db, item.P12, isNoTransport, Lang);
            // 027 cisterny atd
            GetCistZkusTlakyAHmotEnabled(db, item.Un, version, Lang);
            // 028
            GetCistPokProPremCist(item.P10, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_Cisterny(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_PremistitelneCisterny(item, isNoTransport);
        }
        /// <summary>
        /// Gathers all nine special-law blocks in one section. Each loader only reads the item and
        /// writes its own Enabled/Value pair.
        /// </summary>
        private void LoadZenrenexSectionZvlUstan(DecryptableZenrenex item, PellatoContext db, ZenrenexVersion version, bool isNoTransport)
        {
            LoadSectionZenrenex_SpecialLaw_General(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_LoadUnloadManipulation(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_Provoz(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_PrepravaKusu(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_SpolecenBaleni(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_Obaly(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_LatkyVolneLozene(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_Cisterny(item, isNoTransport);
            LoadSectionZenrenex_SpecialLaw_PremistitelneCisterny(item, isNoTransport);
        }

        /// <summary>
        /// Enablement depends on P6, while the text comes from SpecialLaw.GetGeneral. A value of "A
        /// B" would be shown with commas added between the items.
        /// </summary>
        private void LoadSectionZenrenex_SpecialLaw_General(DecryptableZenrenex item, bool isNoTransport)
        {
            ZenrenexZvlastUstanEnabled = !string.IsNullOrEmpty(item.P6) && !isNoTransport;
            var text = SpecialLaw.GetGeneral(item);
            ZenrenexZvlastUstanValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_LoadUnloadManipulation(DecryptableZenrenex item, bool isNoTransport)
        {
            // Loading, unloading and handling provisions are enabled by P18.
            PodmZvlUstanEnabled = !string.IsNullOrEmpty(item.P18) && !isNoTransport;
            var text = SpecialLaw.GetLoadUnloadManipulation(item);
            ZvlUstNaklVyklManValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_Provoz(DecryptableZenrenex item, bool isNoTransport)
        {
            // Operation provisions are enabled by P19.
            PodmProvozEnabled = !string.IsNullOrEmpty(item.P19) && !isNoTransport;
            var text = SpecialLaw.GetProvoz(item);
            PodmProvozValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_PrepravaKusu(DecryptableZenrenex item, bool isNoTransport)
        {
            // Package carriage provisions are enabled by P16.
            KusZvlUstanProPreprKusEnabled = !string.IsNullOrEmpty(item.P16) && !isNoTransport;
            var text = SpecialLaw.GetPrepravaKusu(item);
            KusZvlUstanProPreprKusValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_SpolecenBaleni(DecryptableZenrenex item, bool isNoTransport)
        {
            // Mixed-packing provisions are enabled by P9b.
            KusUstanOSpolBalEnabled = !string.IsNullOrEmpty(item.P9b) && !isNoTransport;
            var text = SpecialLaw.GetSpolecneBaleni(item);
            KusUstanOSpolBalValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_Obaly(DecryptableZenrenex item, bool isNoTransport)
        {
            // This is the only loader with a second trigger: P3a equal to "7" enables it even when
            // P9a is empty. For example, P9a empty with P3a "7" gives enabled, but isNoTransport
            // true still forces it off.
            KusZvlUstanProObalyEnabled = (!string.IsNullOrEmpty(item.P9a) || item.P3a == "7") && !isNoTransport;
            var text = SpecialLaw.GetObaly(item);
            KusZvlUstanProObalyValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_LatkyVolneLozene(DecryptableZenrenex item, bool isNoTransport)
        {
            // Bulk-substance provisions are enabled by P17.
            PreprZvlUstanProLatkyVolLozEnabled = !string.IsNullOrEmpty(item.P17) && !isNoTransport;
            var text = SpecialLaw.GetLatkyVolneLozene(item);
            PreprZvlUstanProLatkyVolLozValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_PremistitelneCisterny(DecryptableZenrenex item, bool isNoTransport)
        {
            // Portable-tank provisions are enabled by P11.
            CistZvlUstanOPremCistEnabled = !string.IsNullOrEmpty(item.P11) && !isNoTransport;
            var text = SpecialLaw.GetPremistitelneCisterny(item);
            CistZvlUstanOPremCistValue = Common.AddCommasToSpaceSeparatedValues(text);
        }
        private void LoadSectionZenrenex_SpecialLaw_Cisterny(DecryptableZenrenex item, bool isNoTransport)
        {
            // Tank provisions are enabled by P13.
            CistZvlUstanProCistEnabled = !string.IsNullOrEmpty(item.P13) && !isNoTransport;
            var text = SpecialLaw.GetCisterny(item);
            CistZvlUstanProCistValue = Common.AddCommasToSpaceSeparatedValues(text);
        }

        #region Common navigativ methods
        /// <summary>
        /// Returns true and logs when the argument equals default(T), which means null for
        /// references and 0 for numbers, or when it is an empty string. The
        /// CallerArgumentExpression parameter puts the caller's expression text in the log, so
        /// IsInputInvalid(link) logs "link".
        /// </summary>
        private bool IsInputInvalid<T>(T input, [CallerArgumentExpression(nameof(input))] string? inputExpression = null)
        {
            if (EqualityComparer<T>.Default.Equals(input, default))
            {
                _logger.LogError("Parameters is invalid (contains default value): {InputExpression}", inputExpression);
                return true;
            }

            if (input is string str && string.IsNullOrEmpty(str))
            {
                _logger.LogError("Parameter is empty string: {InputExpression}", inputExpression);
                return true;
            }

            return false;
        }

        #endregion

        #region Common functions

        #region Link handling
        /// <summary>
        /// Forwards the link text unchanged as a Kapitola message for the current version and
        /// language.
        /// </summary>
        [RelayCommand]
        private async Task SendLinkToPredpisy(string link)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(link)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, link));
            _logger.LogDebug($"Sending message {link} as a Kapitola");
        }

        [RelayCommand]
        private async Task LinkClicked(string link)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(link)) return;

            // Lets LinkClickedAsync load another matter by the Un carried in the link value, with
            // Latka passed as the single link type.
            Action<string> loadMatterAction = linkValue => { LoadMatterByUn(linkValue); };
            await LinkClickedAsync(link, _communicator, version, Lang, loadMatterAction,
                false,
                new[]
                {
                    BrowserLinkType.Latka
                });
        }

        /// <summary>
        /// Shows precautionary sentences for the current matter, so a current Un is required
        /// besides version and link. The link "list" loads all sentences from the matter's Chem
        /// row. Any other link is split on '+' and used only when it gives exactly two parts,
        /// hazard code and class. Otherwise the page opens with no sentences.
        /// </summary>
        [RelayCommand]
        private async Task ChemLinkClicked(string link)
        {
            var version = Versioner.CurrentVersion;
            var un = CurrentZenrenex?.Un;
            if (IsInputInvalid(version) || IsInputInvalid(link) || IsInputInvalid(un)) return;

            var pvetyList = new List<PVetaDto>();
            if (link == "list")
            {
                using (var db = DbHelper.GetContext())
                {
                    // Takes the first Chem row whose version code and Un both match.
                    var chem = db.Chem.FirstOrDefault(a => a.Version == version.Code && a.Un == un)!;
                    pvetyList = GetPVety(chem.ClpH, chem.ClpKlas, version, Lang);
                }
            }
            else
            {
                var splittedLink = Common.Split(link, '+');
                if (splittedLink.Count() == 2) 
                {
                    var pveta = GetPVeta(splittedLink[0], splittedLink[1], version, Lang);
                    pvetyList.Add(pveta);
                }
            }

            // The model carries the sentence list plus section titles filled in below.
            var template = new PvetyModel
            {
                PVety = pvetyList
            };
            string title;
            using (var db = DbHelper.GetContext())
            {
                // Every title is a word from the "pvety" group in the current language, except the
                // window title, which comes from the "main" group.
                template.SentenceTitle = db.GetWord("PHead1", "pvety", Lang.ToString());
                template.GuideTitle = db.GetWord("PHead2", "pvety", Lang.ToString());
                template.PreventionTitle = db.GetWord("PSkupina2", "pvety", Lang.ToString());
                template.ReactionTitle = db.GetWord("PSkupina3", "pvety", Lang.ToString());
                template.StorageTitle = db.GetWord("PSkupina4", "pvety", Lang.ToString());
                template.RemovalTitle = db.GetWord("PSkupina5", "pvety", Lang.ToString());

                title = db.GetWord("SPVetyTitle", "main", Lang.ToString());
            }

            // Renders the model to HTML before pushing it as a basic HTML view.
            var html = new PVetyTemplate(template).Transform();

            await _navigator.PushBasicHtmlViewAsync(html, title, false);
        }

        /// <summary>
        /// Strips notes with ZrusPoznamky, splits the hazard list on spaces and builds one PVetaDto
        /// per non-blank code. Each code's class is looked up in klas with FindInKlas, so the
        /// result keeps the input order.
        /// </summary>
        public List<PVetaDto> GetPVety(string hVety, string klas, ZenrenexVersion version, LanguageCode lang)
        {
            var list = new List<PVetaDto>();
            var splitted = Common.Split(ZrusPoznamky(hVety), ' ');
            foreach (var pveta in splitted)
            {
                var pevetaKlas = FindInKlas(pveta, klas);
                if (string.IsNullOrWhiteSpace(pveta))
                    continue;

                list.Add(GetPVeta(pveta, pevetaKlas, version, lang));
            }

            return list;
        }

        /// <summary>
        /// Builds one hazard entry whose precautionary codes are sorted into four groups, with each
        /// line formatted as "code - lookup text".
        /// </summary>
        private PVetaDto GetPVeta(string hVeta, string klas, ZenrenexVersion version, LanguageCode lang)
        {
            var pveta = new PVetaDto
            {
                Name = hVeta
            };
            using (var db = DbHelper.GetContext())
            {
                var hVetaBezPozn = ZrusPoznamky(hVeta);
                var pvety = db.Pvety.Where(a => a.Version == version.Code && a.Hveta == hVetaBezPozn)
                    .OrderBy(a => a.Pveta).ToList();
            
                // Distinct (Trida, Pveta) pairs ordered by code, so a code shared by several rows
                // of one class appears once.
                var pvetyGroups = db.Pvety.Where(a => a.Version == version.Code && a.Hveta == hVetaBezPozn)
                    .Select(a => new { a.Trida, a.Pveta })
                    .Distinct()
                    .OrderBy(a => a.Pveta)
                    .ToList();

                foreach (var a in pvetyGroups)
                {
                    var pvetaTrida = a.Trida;
                    // A row with an empty Trida applies to every class. Otherwise it is kept only
                    // when klas contains the Trida text as a substring.
                    if (pvetaTrida != "" && !klas.Contains(pvetaTrida))
                    {
                        continue;
                    }
                    
                    var kod = a.Pveta;
                    // The lookup key is the code with spaces removed, looked up in category "P"
                    // for this version and language.
                    var kodText = db.GetLookup(kod.Replace(" ", string.Empty), "P", version.Code, lang.ToString());
                    var pvetaCodeText = $"{kod} - {kodText}";
                    // The second character of the code picks the group. A code whose second
                    // character is 3 goes to Reaction, and any character other than 2 to 5 is
                    // dropped.
                    switch (kod.Substring(1, 1))
                    {
                        case "2":
                            pveta.Prevention.Add(pvetaCodeText);
                            break;

                        case "3":
                            pveta.Reaction.Add(pvetaCodeText);
                            break;

                        case "4":
                            pveta.Storage.Add(pvetaCodeText);
                            break;

                        case "5":
                            pveta.Removal.Add(pvetaCodeText);
                            break;
                        default:
                            break;
                    }
                }
            }

            return pveta;
        }

        #endregion

        #region Menu tabs
        /// <summary>
        /// Opens the class chapter at 2.2.{tag}.1.1. For example, tag "3" sends "2.2.3.1.1".
        /// </summary>
        [RelayCommand]
        private async Task MenuKlasTrida(string tag)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(tag)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, $"2.2.{tag}.1.1"));
            _logger.LogDebug($"Sending message 2.2.{tag}.1.1 as a Kapitola");
        }

        /// <summary>
        /// Same as MenuKlasTrida but targets 2.2.{tag}.1.2, the next subsection.
        /// </summary>
        [RelayCommand]
        private async Task MenuKlasKlasKod(string tag)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(tag)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, $"2.2.{tag}.1.2"));
            _logger.LogDebug($"Sending message 2.2.{tag}.1.2 as a Kapitola");
        }

        /// <summary>
        /// Opens the class tree for the tag with the list flag set to false.
        /// </summary>
        [RelayCommand]
        private async Task MenuKlasKlasStrom(string tag)
        {

            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(tag)) return;

            await _navigator.PushClassTreeViewAsync(version, false, tag);
        }

        /// <summary>
        /// Versions numbered 2013 or later show the "HP" text of subsection 2.2.{tag} as HTML with
        /// a version-specific stylesheet. Older versions open the class tree with the flag set to
        /// true instead.
        /// </summary>
        [RelayCommand]
        private async Task MenuKlasSeznHrom(string tag)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version) || IsInputInvalid(tag)) return;

            if (version.Num >= 2013)
            {
                using var db = DbHelper.GetContext();
                // The title key is built from the tag, so tag "3" reads "SMenuClassName3".
                var title = db.GetWord($"SMenuClassName{tag}", "main", Lang.ToString());
                var text = ZenrenexTexts.GetZenrenexText($"2.2.{tag}", "HP", version, Lang, false);
                // The stylesheet follows the version code, so a version coded "2023" uses
                // "zenrenex2023.css".
                var locstyles = $"zenrenex{version.Code}.css";

                await _navigator.PushBasicHtmlViewAsync(text, title, false, new List<string>() { locstyles });
            }
            else
            {
                await _navigator.PushClassTreeViewAsync(version, true, tag);
            }
        }

        /// <summary>
        /// Shows a fixed text subsection with its title taken from the "self-decompose" word group.
        /// </summary>
        [RelayCommand]
        private async Task MenuKlasSeznLatkSamRozkl()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            // Both list commands show the fixed subsection text without the show-changes
            // toggle.
            var text = ZenrenexTexts.GetZenrenexText($"2.2.41", "22414", version, Lang, false);
            string title;
            using (var db = DbHelper.GetContext())
            {
                title = db.GetWord($"STitle", "self-decompose", Lang.ToString());
            }

            await _navigator.PushBasicHtmlViewAsync(text, title, false);
        }

        /// <summary>
        /// Same pattern as the previous command, using subsection 2.2.52 and the "org-peroxid" word
        /// group.
        /// </summary>
        [RelayCommand]
        private async Task MenuKlasSeznOrgPerox()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            var text = ZenrenexTexts.GetZenrenexText($"2.2.52", "22524", version, Lang, false);
            string title;
            using (var db = DbHelper.GetContext())
            {
                title = db.GetWord($"STitle", "org-peroxid", Lang.ToString());
            }

            await _navigator.PushBasicHtmlViewAsync(text, title, false);
        }

        /// <summary>
        /// Opens the construction notes page for the current version.
        /// </summary>
        [RelayCommand]
        private async Task MenuVozPozNaKonst()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _navigator.PushPozNaKonstAsync(version);
        }

        /// <summary>
        /// Opens the tank code view, passing the fixed code "CxBH" unchanged.
        /// </summary>
        [RelayCommand]
        private async Task MenuCistKodCist()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _navigator.PushKcViewAsync(version, Lang, "CxBH");
        }

        /// <summary>
        /// Passes the bound integer code and true to the portable-tank instructions page. Only the
        /// version is checked here.
        /// </summary>
        [RelayCommand]
        private async Task MenuCistPokProPrem(int code)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            await _navigator.PushPokProPremCistAsync(version, Lang, code, true);
        }

        /// <summary>
        /// Builds one KcMatterDto per item in the searcher's source data, with the name in the
        /// current language, and hands the list to the tank-substances page.
        /// </summary>
        [RelayCommand]
        private async Task MenuCistLatPrevoz()
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            var values = _matterSearcher.SourceData.Select(a => new KcMatterDto()
            {
                Name = a.GetDecryptableNameByLang(Lang),
                Un = a.Un,
                Nr = a.Nr,
                P12 = a.P12,
                P14 = a.P14
            }).ToList();

            await _navigator.PushKcLatkyAsync(version, Lang, values);
        }

        /// <summary>
        /// Shows the packing instruction text for the given code from section 4.1.4, titled with
        /// the "SPPB" word.
        /// </summary>
        [RelayCommand]
        private async Task MenuObalyPokyny(string code)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)) return;

            string title;
            using (var db = DbHelper.GetContext())
            {
                title = db.GetWord("SPPB", "main", Lang.ToString());
            }
            var text = ZenrenexTexts.GetZenrenexText("4.1.4", code, version, Lang, false);
            await _navigator.PushBasicHtmlViewAsync(text, title, false);
        }

        /// <summary>
        /// Behaves like SendLinkToPredpisy: the link is sent unchanged as a Kapitola message.
        /// </summary>
        [RelayCommand]
        private async Task MenuSkoleni(string link)
        {
            var version = Versioner.CurrentVersion;
            if (IsInputInvalid(version)  || IsInputInvalid(link)) return;

            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, link));
            _logger.LogDebug($"Sending message {link} as a Kapitola");
        }

        /// <summary>
        /// Opens a fixed external course page through the URL opener; it needs no version.
        /// </summary>
        [RelayCommand]
        private async Task MenuOrderCourseOnline()
        {
            await _urlOpener.Open("https://www.courses.example/kategorie/zenrenex-rid-adn");
        }
        #endregion

        #region Menu Pages

        /// <summary>
        /// The commands below only push pages and need no version or validation.
        /// </summary>
        [RelayCommand]
        private async Task MenuPrepSeznZak()
        {
            await _navigator.PushNlAdresyAsync();
        }
        [RelayCommand]
        private async Task MenuPrepSeznDokl()
        {
            await _navigator.PushNlDokladyAsync();
        }
        [RelayCommand]
        private async Task MenuPrepNewDokl()
        {
            // A new document page is opened with Actions.Empty as its callback.
            await _navigator.PushNlDokladAsync(Actions.Empty);
        }
        [RelayCommand]
        private async Task MenuAccidentReports()
        {
            await _navigator.PushAccidentReportsAsync();
        }
        [RelayCommand]
        private async Task MenuAccidentReport()
        {
            await _navigator.PushAccidentReportAsync(Actions.Empty);
        }
        /// <summary>
        /// Runs synchronously and returns a completed Task on both paths. The template path is
        /// DocsPath plus "vz", the language and ".dot", so each language has its own file. A
        /// missing file is logged and nothing is opened.
        /// </summary>
        [RelayCommand]
        private Task MenuVzExample()
        {
            var path = Path.Combine(_settings.DocsPath.Value, $"vz{Lang}.dot");
            if (!File.Exists(path))
            {
                _logger.LogError("Could not locate a file [" + path + "]");
                return Task.CompletedTask;
            }

            _fileHandler.OpenFileWithDefaultProgram(path);

            return Task.CompletedTask;
        }
        [RelayCommand]
        private async Task MenuProtokoly()
        {
            await _navigator.PushProtokolyAsync();
        }
        [RelayCommand]
        private async Task MenuProtokol()
        {
            // A new protocol page is opened with Actions.Empty, matching the new document and
            // accident report commands.
            await _navigator.PushProtokolAsync(Actions.Empty);
        }
        [RelayCommand]
        private async Task MenuChecklist()
        {
            // Passes a callback that just returns a completed Task, so closing the checklist
            // triggers no further work here.
            await _navigator.PushChecklistAsync(() => Task.CompletedTask);
        }
        [RelayCommand]
        private async Task MenuChecklists()
        {
            await _navigator.PushChecklistsAsync();
        }
        #endregion

        #endregion


    }
}
