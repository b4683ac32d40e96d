/*
 * Loads the data the main view model shows and switches between matters. The constructor resolves
 * services and builds History, CodeSections, Versioner and Languager. InitializeAsync then fills
 * localized UI strings and image paths and loads the current version. Each way of picking a matter
 * ends in LoadMatterSectionsAsync: the CurrentZenrenex setter, a communicator message, the relay
 * command and history navigation. That method loads each requested, enabled and not yet loaded
 * code section on a background thread. IsBusy is the shared guard: every entry point returns early
 * while it is set, and whether it is set when CurrentZenrenex is assigned decides if the setter
 * starts a load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Logic.Config;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.Helpers.CodeLoading;
using Logic.Helpers.Search;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Processors;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using Data;
using Data.Contexts;
using Data.Models;
using FluentResults;

namespace Logic.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// Taken from CryptorService in the constructor and passed on to the header name lookup and
        /// to distance loading.
        /// </summary>
        public ICryptor Cryptor { get; }
        /// <summary>
        /// Fixed at construction. UI strings, chem data, EMS and distances all use it; a Languager
        /// change does not alter it.
        /// </summary>
        public LanguageCode Lang { get; }

        /// <summary>
        /// Assigning a matter starts a section load unless IsBusy is set or the value is null.
        /// </summary>
        public DecryptableZenrenex CurrentZenrenex
        {
            get => _currentZenrenex;
            set
            {
                // SetProperty returns false when the new value equals the stored one, so assigning
                // the same matter again does not reload anything.
                if (SetProperty(ref _currentZenrenex, value))
                {
                    // The load is fire-and-forget, so the setter returns before any section is
                    // loaded, and exceptions go to TaskErrorHandlerService instead of the caller.
                    ChangeCurrentZenrenexAsync(value).SafeFireAndForget(TaskErrorHandlerService);
                }
            }
        }

        public string CurrentProductVersion { get; set; }
        /// <summary>
        /// Created in SetupHistory. Its item loader reloads a matter on navigation, and
        /// LoadMatterSectionsAsync adds each matter loaded outside of navigation.
        /// </summary>
        public History<DecryptableZenrenex> History { get; set; }
        /// <summary>
        /// Holds the version list from GetAvailableVersions; its CurrentVersionChanged event
        /// reloads data through LoadVersion.
        /// </summary>
        public Versioner<ZenrenexVersion> Versioner { get; set; }
        public Languager Languager { get; set; }
        /// <summary>
        /// Cleared before a new matter is loaded. Its per-section IsLoaded flags are what stop
        /// LoadMatterSectionsAsync from loading a section twice for the same matter.
        /// </summary>
        public CodeSections CodeSections { get; set; }

        /// <param name="latkaId">LatkaId to be loaded.</param>
        public MainViewModel(ZenrenexVersion version, LanguageCode lang, string latkaId) : this(version, lang)
        {
            // Read once by the first LoadVersion and then set to null, so later version switches
            // fall back to the saved last matter id.
            _firstLatkaIdToLoad = latkaId;
        }

        #region Properties

        #region GenPrepravLatka

        #region Bezp a jine znacky

        /// <summary>
        /// These section collections start empty at construction, so a binding never meets a null
        /// collection.
        /// </summary>
        public DarkObservableCollection<ZenrenexImageDto> ZenrenexBezpAJineZnackyImages { get; set; } = new();
        public DarkObservableCollection<ZenrenexZnackyNote> ZenrenexBezpAJineZnackyNotes { get; set; } = new();

        #endregion

        #region Podmínky přepravy

        #region Podm - Označení vozidla

        public DarkObservableCollection<OznVozDto> OznaceniVozidlaImages { get; set; } = new();

        #endregion

        #endregion

        #region Kusova preprava

        #region Kus - Obaly a nádoby

        public DarkObservableCollection<string> KusObalyANadoby { get; set; } = new();

        #endregion

        #region Kus - Velké nádoby

        public DarkObservableCollection<string> KusVelkeNadoby { get; set; } = new();

        #endregion

        #region Kus - Tlakové nádoby

        public DarkObservableCollection<string> KusTlakoveNadoby { get; set; } = new();

        #endregion

        #region Kus - Velké obaly

        public DarkObservableCollection<string> KusVelkeObaly { get; set; } = new();

        #endregion

        #region Kus - Obaly z jemného plechu

        public DarkObservableCollection<string> KusObalyZJemnPlechu { get; set; } = new();

        #endregion

        #region Kus - Viz odkazy

        public DarkObservableCollection<string> KusVizOdkazy { get; set; } = new();

        #endregion

        #endregion
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The setup order matters. History and CodeSections must exist before anything assigns
        /// CurrentZenrenex, because both the setter and history navigation use them.
        /// </summary>
        public MainViewModel(ZenrenexVersion initialVersion, LanguageCode lang)
        {
            // Every dependency is obtained from service properties or DI.Resolve here rather than
            // passed in, so the constructor takes only the version and language.
            _logger = DI.GetLogger<MainViewModel>();
            _navigator = NavigatorService;
            Cryptor = CryptorService;
            _imager = DistancesDrawerService;
            _communicator = CommunicatorService;

            // Must be set before SetupLanguager, which uses Lang as the current language.
            Lang = lang;
            // The rule type comes from static config, not from a parameter; UI strings, images,
            // the no-transport check and chem data all depend on it.
            _ruleType = StaticConfig.Rule;

            _matterSearcher = DI.Resolve<IMatterSearcher>();
            _settings = DI.Resolve<IAppSettings>();
            _urlOpener = DI.Resolve<IUrlOpener>();
            _fileHandler = DI.Resolve<IFileHandler>();

            // SetupVersioner queries the database synchronously, so constructing the view model
            // blocks the calling thread until every version has been checked.
            LoadCurrentProductVersion();
            SetupCommunicator();
            SetupHistory();
            SetupCodeSections();
            // Only builds the Versioner; the initial version's data is loaded later by
            // InitializeAsync, not here.
            SetupVersioner(initialVersion);
            SetupLanguager();
        }

        #endregion

        #region Setup methods

        /// <summary>
        /// A second call while the first is still running returns at once.
        /// </summary>
        public override async Task InitializeAsync()
        {
            if (IsBusy)
                return;
            
            IsBusy = true;
            await LoadUiByLanguage(Lang, _ruleType);
            await LoadUiImages(_ruleType);
            // IsBusy must be cleared before LoadVersion, because LoadVersion returns without doing
            // anything while IsBusy is true.
            IsBusy = false;
            
            // UI strings and images are finished before the version loads, so section loading
            // starts with titles already set.
            await LoadVersion(Versioner.CurrentVersion);
        }

        private void LoadCurrentProductVersion()
        {
            var productVersionHelper = DI.Resolve<IProductVersionHelper>();
            var currentVersionString = productVersionHelper.GetCurrentVersionString();
            
            // Only stored for display; nothing else in this class reads it.
            CurrentProductVersion = currentVersionString;
        }

        private void SetupCommunicator()
        {
            // Listen to messages from e.g. WebBrowser control (AddressBar).
            _communicator.RecieveMessage += delegate(object _, CommunicatorMessage plainZenrenex)
            {
                // Messages with null, empty or whitespace text are ignored.
                if (plainZenrenex == null || string.IsNullOrWhiteSpace(plainZenrenex?.Text))
                    return;

                // Only the two link types are handled; any other Type is dropped silently.
                if (plainZenrenex.Type == BrowserLinkType.Latka)
                    LoadMatterByUn(plainZenrenex?.Text);
                else if (plainZenrenex.Type == BrowserLinkType.LatkaByLatkaId)
                    LoadMatterByLatkaId(plainZenrenex?.Text);
            };
        }

        private void SetupHistory()
        {
            // Create and configure history behavior
            History = new History<DecryptableZenrenex>(
                itemLoader: async delegate(DecryptableZenrenex matter)
                {
                    // While another load is running, the navigation is dropped instead of waiting.
                    if (IsBusy)
                        return;
                    IsBusy = true;
                    // Clearing here, before assignment, means the matter's sections are all loaded
                    // afresh by TriggerMatterLoadAsync below.
                    CodeSections.Clear();
                    
                    // IsBusy is already true here, so the CurrentZenrenex setter's
                    // ChangeCurrentZenrenexAsync returns at once and does not load anything. The load
                    // below then runs with triggeredFromHistory set to true, so the item is not
                    // added to History a second time.
                    CurrentZenrenex = matter;
                    await TriggerMatterLoadAsync(matter, true);
                    
                    // Without a try/finally here, IsBusy stays true if the load throws.
                    IsBusy = false;
                }
            );
        }

        private void SetupCodeSections()
        {
            // The platform implementation is resolved once and wrapped; CodeSections keeps the
            // selection and loaded state for every section group.
            var codeSections = DI.Resolve<IPlatformCodeSections>();
            CodeSections = new CodeSections(codeSections);
        }

        #endregion

        #region Trigger methods

        /// <summary>
        /// The toolkit generates a command from this method. It reloads the current matter with the
        /// currently selected sections, so sections newly selected since the last load are loaded
        /// and already loaded ones are skipped.
        /// </summary>
        [RelayCommand]
        private async Task TriggerMatterLoadAsync()
        {
            if (IsBusy)
                return;
            
            IsBusy = true;
            // Passing false means the matter is added to History again, even if it is the same
            // matter as before.
            await TriggerMatterLoadAsync(CurrentZenrenex, false);
            IsBusy = false;
        }

        private async Task TriggerMatterLoadAsync(DecryptableZenrenex matter, bool triggeredFromHistory)
        {
            // Only the sections the user has selected are requested; ShouldLoadSection filters
            // them further.
            var contentToLoad = CodeSections.GetSelectedSections();
            await LoadMatterSectionsAsync(matter, contentToLoad, triggeredFromHistory);
        }

        #endregion

        private void SetupVersioner(ZenrenexVersion version)
        {
            // Create and configure Versioner behavior
            var availableVersions = GetAvailableVersions();
            Versioner = new Versioner<ZenrenexVersion>(version, availableVersions);
            // An async delegate handler, so exceptions are not observed by the event raiser.
            // Because LoadVersion returns while busy, a version change made during a load is
            // ignored.
            Versioner.CurrentVersionChanged += async delegate
            {
                await LoadVersion(Versioner.CurrentVersion);
            };
        }

        private void SetupLanguager()
        {
            // Create and configure languager behavior
            Languager = Languager.Create(Lang, LanguageCode.CZ, LanguageCode.EN, LanguageCode.DE,
                LanguageCode.FR, LanguageCode.PL, LanguageCode.SK);

            // A language change only rebuilds the header text. All other UI strings stay in the
            // language loaded by LoadUiByLanguage.
            Languager.CurrentLanguageChanged += delegate
            {
                // Do nothing if any of these are true
                if (Languager.CurrentLanguage == null || CurrentZenrenex == null)
                {
                    _logger.LogError($"One or more parameters are null or empty: CurrentLanguage, CurrentZenrenex");
                    return;
                }

                // The header is the matter's full name in the chosen language, obtained through
                // the Cryptor.
                GenHeader = CurrentZenrenex.GetFullNameByLang(Cryptor, Languager.CurrentLanguage.Code);
            };
        }

        /// <summary>
        /// Only versions that have at least one Zenrenex row are kept, in AllVersions order. This makes
        /// one Any query per version, synchronously, on the constructing thread.
        /// </summary>
        private List<ZenrenexVersion> GetAvailableVersions()
        {
            // Example: if AllVersions holds three versions and only the first and third have rows,
            // the list holds those two, in that order.
            List<ZenrenexVersion> ret = new();
            using (var db = DbHelper.GetContext())
            {
                foreach (var version in ZenrenexVersion.AllVersions)
                {
                    // The version's Code is compared with the stored Version column.
                    if (db.Zenrenex.Any(a => a.Version == version.Code))
                        ret.Add(version);
                }
            }
            return ret;
        }

        /// <summary>
        /// Saves the preference, makes sure search data for the version exists, then selects a
        /// matter from it.
        /// </summary>
        internal async Task LoadVersion(ZenrenexVersion version)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // The preference is saved before loading, so it is stored even when the version turns
            // out to have no data.
            _settings.SetPrefferedVersion(version);

            // After this, _matterSearcher.SourceData holds the matters of this version, which
            // every lookup in this class searches.
            await _matterSearcher.EnsureDataLoadedAsync(version);

            // IsBusy must be cleared before CurrentZenrenex is set below. Otherwise
            // ChangeCurrentZenrenexAsync, started by the setter, sees IsBusy and skips loading the
            // chosen matter's sections.
            IsBusy = false;
            
            if (_matterSearcher.SourceData.Count > 0)
            {
                // Load the last loaded matter if any present in config
                // Or return first matter in the version if not
                string latkaId = null;
                // A latka id given to the constructor wins once over the saved one.
                if (_firstLatkaIdToLoad != null)
                {
                    latkaId = _firstLatkaIdToLoad;
                    _firstLatkaIdToLoad = null;
                }
                else
                {
                    // The saved id can belong to another version; then the lookup below finds
                    // nothing and the first matter is used.
                    latkaId = _settings.LastLoadedMatterId.Value;
                }

                // An exact string comparison; a null latkaId matches only a matter whose LatkaId
                // is null.
                var zenrenex = _matterSearcher.SourceData.FirstOrDefault(a => a.LatkaId == latkaId);
                if (zenrenex != null)
                    CurrentZenrenex = zenrenex;
                else
                    CurrentZenrenex = _matterSearcher.SourceData.FirstOrDefault();
            }
            else
            {
                // When the version has no data, CurrentZenrenex keeps its previous matter.
                _logger.LogWarning($"No data loaded for version {version.Code}");
            }
        }

        /// <summary>
        /// The match is an exact string comparison, and the first entry in SourceData order wins.
        /// When no match is found, a warning is logged and CurrentZenrenex is unchanged.
        /// </summary>
        internal void LoadMatterByUn(string un)
        {
            // Null, empty and whitespace values are rejected with a warning.
            if (string.IsNullOrWhiteSpace(un))
            {
                _logger.LogWarning($"Parameter un was null or empty");
                return;
            }

            var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Un == un);
            if (matter == null)
            {
                _logger.LogWarning("Matter with the UN un hasn't been found");
                return;
            }

            // The assignment goes through the setter, so the sections load only if no other load
            // is running.
            CurrentZenrenex = matter;
        }

        /// <summary>
        /// The match is an exact string comparison. When no match is found, a warning is logged and
        /// CurrentZenrenex is unchanged.
        /// </summary>
        internal void LoadMatterByLatkaId(string latkaId)
        {
            if (string.IsNullOrWhiteSpace(latkaId))
            {
                _logger.LogWarning($"Parameter latkaId was null or empty");
                return;
            }

            var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.LatkaId == latkaId);
            if (matter == null)
            {
                _logger.LogWarning("Matter with the LatkaId latkaId hasn't been found");
                return;
            }

            // As in LoadMatterByUn, the setter starts the load, and the load is dropped while
            // IsBusy is set.
            CurrentZenrenex = matter;
        }

        private async Task ChangeCurrentZenrenexAsync(DecryptableZenrenex newMatter)
        {
            // A null matter is ignored. While busy, the change is dropped rather than queued, so
            // CurrentZenrenex can hold a matter whose sections were never loaded.
            if (IsBusy || newMatter == null)
                return;
            
            IsBusy = true;
            try
            {
                // Cleared before loading so sections of the previous matter are loaded again for
                // the new one.
                CodeSections.Clear();
                
                await TriggerMatterLoadAsync(newMatter, false);
            }
            finally
            {
                // The finally block clears IsBusy even when a section load throws, so later matter
                // changes are not blocked forever.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reads every matter of one version, ordered by Un, on a thread-pool thread.
        /// </summary>
        private async Task<List<DecryptableZenrenex>> GetItemsFromDb(ZenrenexVersion version)
        {
            return await Task.Run(() =>
            {
                // No synonyms needed - the full search data are loaded in GetSearcher().
                // This is much faster (in minimized mode, the full search db is not even opened). 
                List<string> noSynonyms = new();

                // ToList runs inside the using block, so all rows are read before the context is
                // disposed.
                using (var db = DbHelper.GetContext())
                {
                    return db.Zenrenex
                        .Where(a => a.Version == version.Code)
                        .OrderBy(a => a.Un)
                        .Select(a => DecryptableZenrenex.FromZenrenex(a, noSynonyms))
                        .ToList();
                }
            });
        }

        /// <summary>
        /// Sets the three image paths from a background thread, all inside the folder from
        /// settings.
        /// </summary>
        private async Task LoadUiImages(RuleType ruleType)
        {
            // Takes about 0.1s
            await Task.Run(() =>
            {
                // The folder comes from settings; paths are joined, and whether the files exist is
                // not checked.
                string imagesDir = _settings.ImagesForAppPath.Value;
                
                // Only RID selects the RID book picture; every other rule type gets the ZENRENEX one.
                if (ruleType.Type == RuleNum.RID)
                    GenPredpisyTooltipImage = Path.Combine(imagesDir, "book_rid_2021.jpeg");
                else
                    GenPredpisyTooltipImage = Path.Combine(imagesDir, "book_zenrenex_2021.jpeg");

                ErgTooltipImage = Path.Combine(imagesDir, "book_erg_2020.png");
                B19Image = Path.Combine(imagesDir, "b19.png");
            });
        }

        /// <summary>
        /// Fills every localized title and tip in one pass, using a single database context on a
        /// background thread.
        /// </summary>
        private async Task LoadUiByLanguage(LanguageCode langCode, RuleType ruleType)
        {
            // This string is language only
            var lang = langCode.ToString();

            // Takes about 2 - 3s. Not to wait extra seconds, the processing is ran on background thread
            await Task.Run(() =>
            {
                using (var db = DbHelper.GetContext())
                {
                    Title = DbHelper.GetWord(db, "STitle", "main", lang);
                    // The key depends on the rule type: the rule type's C value is appended to
                    // "STransportDeny".
                    ZenrenexTransportDenyTitle = DbHelper.GetWord(db, $"STransportDeny{ruleType.C}", "main", lang);
                    GenSynonyma = DbHelper.GetWord(db, "SSynonyms", "main", lang);
                    GenSynonymaTip = DbHelper.GetWord(db, "SSynonymsHint", "main", lang);
                    // Combines the rule type's Text, a spaced hyphen and the localized word.
                    GenPrepravLatkaTitle = $"{ruleType.Text} - {DbHelper.GetWord(db, "SMatter", "main", lang)}";
                    GenInfoDleChemZakTitle = DbHelper.GetWord(db, "SChemInfo", "main", lang);
                    GenImdgCodeTitle = DbHelper.GetWord(db, "SIMDGCode", "main", lang);
                    GenUnikLatkyTitle = DbHelper.GetWord(db, "SLeak", "main", lang);
                    // Not localized; it is only the rule type's Type as text.
                    GenPredpisyTitle = $"{ruleType.Type}";
                    GenObalyTitle = DbHelper.GetWord(db, "SCase", "main", lang);
                    GenOdpadyTitle = DbHelper.GetWord(db, "SBtnPrOdp", "main", lang);
                    GenMdTitle = DbHelper.GetWord(db, "SMD", "main", lang);
                    GenPodlimitTitle = DbHelper.GetWord(db, $"SBtnPodlimit{ruleType.Text}", "main", lang);

                    ZenrenexTridaTitle = DbHelper.GetWord(db, "SClass", "main", lang);
                    ZenrenexKlasKodTitle = DbHelper.GetWord(db, "SClassCode", "main", lang);
                    ZenrenexObalSkupTitle = DbHelper.GetWord(db, "SCaseClass", "main", lang);
                    ZenrenexKemlKodTitle = DbHelper.GetWord(db, "SKemCode", "main", lang);
                    BrineTroCisloTitle = DbHelper.GetWord(db, "SUNNumber", "main", lang);

                    ZenrenexBezpAJineZnackyTitle = DbHelper.GetWord(db, "SSafetyMark", "main", lang);
                    ZenrenexOmezMnozTitle = DbHelper.GetWord(db, "SLimitQuantity", "main", lang);
                    ZenrenexVynMnozTitle = DbHelper.GetWord(db, "SVynMno", "main", lang);
                    ZenrenexPodlMnozTitle = DbHelper.GetWord(db, "SStint", "main", lang);
                    ZenrenexZvlastUstanTitle = DbHelper.GetWord(db, "SSpecialLaw", "main", lang);
                    ZenrenexPridatDoPreprDoklTitle = DbHelper.GetWord(db, "SAddToBill", "main", lang);
                    ZenrenexVysoceRizNebVeciTitle = DbHelper.GetWord(db, "SHighDanger", "main", lang);

                    PodmTitle = DbHelper.GetWord(db, "SCarZENRENEX", "main", lang);
                    PodmOznaceniVozidlaTitle = DbHelper.GetWord(db, "SCarMarkingZENRENEX", "main", lang);
                    // InitializeAsync passes _ruleType, so rtc equals ruleType.C there.
                    var rtc = _ruleType.C;
                    PodmVybavaTitle = DbHelper.GetWord(db, "SCarEquipment", "main", lang);
                    PodmTunelTitle = DbHelper.GetWord(db, "STunnels", "main", lang);
                    PodmPisPokTitle = DbHelper.GetWord(db, "SAccidentInstr", "main", lang);
                    PodmPisPokTip = DbHelper.GetWord(db, "SAccidentInstrHint", "main", lang);
                    NahZapisTitle = DbHelper.GetWord(db, "SRecordPrev", "main", lang);
                    NahZapisTip = DbHelper.GetWord(db, "SRecordPrevHint", "main", lang);
                    PodmKusovaPodobaTitle = DbHelper.GetWord(db, "SCarLump", "main", lang);
                    // Stored hints hold the characters backslash r backslash n as text. Replace
                    // turns them into real line breaks, and the null-conditional keeps a null word
                    // as null.
                    PodmKusovaPodobaTip = DbHelper.GetWord(db, $"SCarLumpHint{rtc}", "main", lang)?.Replace(@"\r\n", Environment.NewLine);
                    PodmVolneLozeneTitle = DbHelper.GetWord(db, "SCarFree", "main", lang);
                    PodmVolneLozeneTip = DbHelper.GetWord(db, $"SCarFreeHint{rtc}", "main", lang)?.Replace(@"\r\n", Environment.NewLine);
                    PodmCisternyTitle = DbHelper.GetWord(db, "SCarTank", "main", lang);
                    PodmCisternyTip = DbHelper.GetWord(db, $"SCarTankHint{rtc}", "main", lang)?.Replace(@"\r\n", Environment.NewLine);
                    PodmPremCisternyTitle = DbHelper.GetWord(db, "SCarTankFree", "main", lang);
                    PodmPremCisternyTip = DbHelper.GetWord(db, $"SCarTankFreeHint{rtc}", "main", lang)?.Replace(@"\r\n", Environment.NewLine);
                    PodmBatVozidloTitle = DbHelper.GetWord(db, "SCarTankBat", "main", lang);
                    PodmBatVozidloTip = DbHelper.GetWord(db, $"SCarTankBatHint{rtc}", "main", lang)?.Replace(@"\r\n", Environment.NewLine);
                    ZvlastUstanProTitle = DbHelper.GetWord(db, "SCarZU", "main", lang);

                    var dict1 = DbHelper.GetWord(db, "SCarZUPPADR", "main", lang);
                    // Only the first character is made upper case; the rest of the word stays as
                    // stored.
                    PodmProvozTitle = Common.FirstCharToUpper(dict1);
                    var dict2 = DbHelper.GetWord(db, "SCarDNV", "main", lang);
                    PodmDozorNadVozTitle = Common.FirstCharToUpper(dict2);
                    PodmNaklAVyklTitle = DbHelper.GetWord(db, "SCarNVM", "main", lang);
                    PodmVseobUstan = DbHelper.GetWord(db, "SCarNVMVU", "main", lang);
                    PodmZvlUstan = DbHelper.GetWord(db, "SCarNVMZU", "main", lang);
                    PodmZakazSpolNakl = DbHelper.GetWord(db, "SCarNVMZSN", "main", lang);

                    KusovaPrepravaTitle = DbHelper.GetWord(db, "SPackage", "main", lang);
                    KusPokynyProBaleniTitle = DbHelper.GetWord(db, "SPPB", "main", lang);
                    KusObalyANadobyTitle = DbHelper.GetWord(db, "SCasesAndContainers", "main", lang);
                    KusVelkeNadobyTitle = DbHelper.GetWord(db, "SBigCasesForFreeMatter", "main", lang);
                    KusTlakoveNadobyTitle = DbHelper.GetWord(db, "SPressCases", "main", lang);
                    KusVelkeObalyTitle = DbHelper.GetWord(db, "SBigCases", "main", lang);
                    KusObalyZJemnPlechuTitle = DbHelper.GetWord(db, "STinCases", "main", lang);
                    // A fixed literal, the same in every language.
                    KusVizOdkazyTitle = "Viz";
                    // Two localized words joined with one space.
                    KusZvlUstanProPreprKusTitle = $"{DbHelper.GetWord(db, "SCarZU", "main", lang)} {DbHelper.GetWord(db, "SCarZUPPK", "main", lang)}";
                    KusUstanOSpolBalTitle = DbHelper.GetWord(db, "SUOSB", "main", lang);
                    KusStandardKapalinaTitle = DbHelper.GetWord(db, "SAssList", "main", lang);
                    KusStandardKapalinaTip = DbHelper.GetWord(db, "SAssListHint", "main", lang);
                    KusZvlUstanProObalyTitle = DbHelper.GetWord(db, "SZUPB", "main", lang);
                    KusTypVozidla1Title = DbHelper.GetWord(db, "SCarEXII", "main", lang);
                    KusTypVozidla1Tip = DbHelper.GetWord(db, "SEXII", "main", lang);
                    // Fixed vehicle code shown beside its localized title and tip.
                    KusTypVozidla1 = "EX/II";
                    KusTypVozidla2Title = DbHelper.GetWord(db, "SCarEXIII", "main", lang);
                    KusTypVozidla2Tip = DbHelper.GetWord(db, "SEXIII", "main", lang);
                    KusTypVozidla2 = "EX/III";

                    PreprVolLozLatekTitle = DbHelper.GetWord(db, "SBulk", "main", lang);
                    PreprBkKontejneryTitle = DbHelper.GetWord(db, "SBK", "main", lang);
                    PreprKontejnerSPlachtouTitle = DbHelper.GetWord(db, "SCarBK1", "main", lang);
                    PreprKontejnerSPlachtouTip = DbHelper.GetWord(db, "SBK1", "main", lang);
                    // Fixed container codes BK1 to BK3; only their titles and tips are localized.
                    PreprKontejnerSPlachtou = "BK1";
                    PreprUzavrenyKontejnerTitle = DbHelper.GetWord(db, "SCarBK2", "main", lang);
                    PreprUzavrenyKontejnerTip = DbHelper.GetWord(db, "SBK2", "main", lang);
                    PreprUzavrenyKontejner = "BK2";
                    PreprFlexibilniKontejnerTitle = DbHelper.GetWord(db, "SCarBK3", "main", lang);
                    PreprFlexibilniKontejnerTip = DbHelper.GetWord(db, "SBK3", "main", lang);
                    PreprFlexibilniKontejner = "BK3";
                    PreprVozidlaAKontejneryTitle = DbHelper.GetWord(db, "SCarsAndConteiners", "main", lang);
                    PreprZvlUstanProLatkyVolLozTitle = $"{DbHelper.GetWord(db, "SCarZU", "main", lang)} {DbHelper.GetWord(db, "SCarZUPLVL", "main", lang)}";

                    CisternyTitle = DbHelper.GetWord(db, "STanks", "main", lang);
                    CistTypCistVozTitle = DbHelper.GetWord(db, "STanksTPCV", "main", lang);
                    CistOxCistHintTitle = DbHelper.GetWord(db, "SOXADRHint", "main", lang);
                    CistKodovaniCistTitle = DbHelper.GetWord(db, "STanksKC", "main", lang);
                    CistZvlUstanProCistTitle = DbHelper.GetWord(db, "STanksZUPC", "main", lang);
                    CistZkusTlakyAHmotTitle = DbHelper.GetWord(db, "STanksZT", "main", lang);
                    CistPremistCistTitle = DbHelper.GetWord(db, "SFreeTanks", "main", lang);
                    CistPokProPremCistTitle = DbHelper.GetWord(db, "SFreeTanksPPPC", "main", lang);
                    CistZvlUstanOPremCistTitle = DbHelper.GetWord(db, "SFreeTanksZUPPC", "main", lang);

                    ImdgTridaTitle = DbHelper.GetWord(db, "SIMDGClass", "main", lang);
                    ImdgVedlNebezpTitle = DbHelper.GetWord(db, "SIMDGSecDanger", "main", lang);
                    ImdgObalSkupTitle = DbHelper.GetWord(db, "SIMDGCaseClass", "main", lang);
                    ImdgOmezMnozTitle = DbHelper.GetWord(db, "SIMDGStint", "main", lang);
                    ImdgEmsTitle = DbHelper.GetWord(db, "SIMDGEmS", "main", lang);
                    ImdgNoteTip = DbHelper.GetWord(db, "SIMDG17Hint", "main", lang);

                    // These keys use the "incode" group instead of "main".
                    ZvlUstObecneTitle = DbHelper.GetWord(db, "STitleZU", "incode", lang);
                    ZvlUstProvozTitle = DbHelper.GetWord(db, "STitleZUPP", "incode", lang);
                    ZvlUstNaklVyklManTitle = DbHelper.GetWord(db, "STitleZUNVM", "incode", lang);
                    ZvlUstPreprKusTitle = DbHelper.GetWord(db, "STitleZUPK", "incode", lang);
                    ZvlUstVolLozTitle = DbHelper.GetWord(db, "STitleZULVL", "incode", lang);
                    ZvlUstCistTitle = DbHelper.GetWord(db, "STitleZUC", "incode", lang);
                    ZvlUstPremCistTitle = DbHelper.GetWord(db, "STitleZUPC", "incode", lang);
                    ZvlUstObalyTitle = DbHelper.GetWord(db, "STitleZUB", "incode", lang);
                }
            });
        }

        #region LoadMatter methods

        /// <summary>
        /// Loads each requested section for item with one database context on a background thread.
        /// Then it records history and saves the last matter id.
        /// </summary>
        public async Task LoadMatterSectionsAsync(DecryptableZenrenex item, List<CodeSection> sections, bool triggeredFromHistory)
        {
            // A null item throws, unlike the setter path, which ignores null.
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            
            // The version is read once before the background work, so a version change during the
            // load does not mix versions.
            var version = Versioner.CurrentVersion;
            // Computed once here and passed to each section loader that needs it.
            var isNoTransport = GeneralZenrenex.IsNoTransport(item, _ruleType.Type);
            
            await Task.Run(() =>
            {
                // One context serves all sections and is disposed when the background lambda ends.
                using var db = DbHelper.GetContext();
                
                // #1 - Essentials
                if (ShouldLoadSection(sections, CodeSections.Essentials))
                {
                    LoadMatterEssentials(item, version, isNoTransport, db);
                    // IsLoaded is set only after the loader returns. If a loader throws, its flag
                    // stays false, later sections are skipped, and the exception reaches the
                    // caller.
                    CodeSections.Essentials.IsLoaded = true;
                }

                // #2 - Main stuff - General informations + Chem + Imdg + Distances
                if (ShouldLoadSection(sections, CodeSections.Main_Zenrenex))
                {
                    LoadSectionZenrenexGeneral(item, db, version, isNoTransport);
                    CodeSections.Main_Zenrenex.IsLoaded = true;
                }
                    

                if (ShouldLoadSection(sections, CodeSections.Main_Chem))
                {
                    // The B19 and fish mark check runs once per item, and it must come before
                    // GetChemData, which reads HasFishMark.
                    if (!item.B19AndFishMarkChecked)
                        CheckB19AndFish(db, item, version, Lang);

                    GetChemData(db, item, version, Lang, _ruleType, item.HasFishMark, isNoTransport);
                    CodeSections.Main_Chem.IsLoaded = true;
                }

                if (ShouldLoadSection(sections, CodeSections.Main_Imdg))
                {
                    // EMS data fill the ImdgEms target for the current version and Lang.
                    GetEms(db, ImdgEms, version, Lang);
                    CodeSections.Main_Imdg.IsLoaded = true;
                }

                if (ShouldLoadSection(sections, CodeSections.Main_Distances))
                {
                    // Distances are looked up by the matter's Un and decrypted with the Cryptor.
                    GetDistances(db, Cryptor, item.Un, version, Lang);
                    CodeSections.Main_Distances.IsLoaded = true;
                }

                // #3 - Podmínky přepravy
                if (ShouldLoadSection(sections, CodeSections.Secondary_Podm))
                {
                    LoadZenrenexSectionPodm(item, db, version, isNoTransport);
                    CodeSections.Secondary_Podm.IsLoaded = true;
                }

                // #4 - Kusová preprava
                if (ShouldLoadSection(sections, CodeSections.Secondary_Kus))
                {
                    LoadZenrenexSectionKus(item, db, version, isNoTransport);
                    CodeSections.Secondary_Kus.IsLoaded = true;
                }

                // #5 - Preprava volně loženích látek
                if (ShouldLoadSection(sections, CodeSections.Secondary_Prepr))
                {
                    LoadZenrenexSectionPrepr(item, db, version, isNoTransport);
                    CodeSections.Secondary_Prepr.IsLoaded = true;
                }
                
                // #5 - Iso Cisterns
                if (ShouldLoadSection(sections, CodeSections.Secondary_Cist))
                {
                    LoadZenrenexSectionCist(item, db, version, isNoTransport);
                    CodeSections.Secondary_Cist.IsLoaded = true;
                }
                
                // #7 Zvlášní ustanovení
                if (ShouldLoadSection(sections, CodeSections.Secondary_ZvlUstan))
                {
                    LoadZenrenexSectionZvlUstan(item, db, version, isNoTransport);
                    CodeSections.Secondary_ZvlUstan.IsLoaded = true;
                }
            });

            // Add the new item to history.
            if (!triggeredFromHistory)
                History.Add(item);

            // Save the last loaded Matter ID so it is loaded on next start
            _settings.LastLoadedMatterId.Set(CurrentZenrenex.LatkaId);
            // Saving here persists LastLoadedMatterId, which LoadVersion reads on the next start
            // when no latka id is passed in.
            _settings.Save();
        }

        /// <summary>
        /// All three must hold. Example: a section that is requested and enabled but already has
        /// IsLoaded true returns false, and so does a disabled section that was never loaded.
        /// </summary>
        private bool ShouldLoadSection(List<CodeSection> requestedSections, CodeSection section)
        {
            return requestedSections.Contains(section) && (section.IsLoaded == false) && section.IsEnabled;
        }
        
        #endregion
    }
}
