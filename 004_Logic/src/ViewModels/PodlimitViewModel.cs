/*
 * Builds a list of matters, sums their under-limit points per transport category and overall, and
 * checks whether they may be loaded together. Rows come from the optional item list given to the
 * constructor or from the search page. The constructor sets IsBusy, and InitializeAsync must run
 * next: it loads the localized texts, converts the items, refreshes the sums and the common-load
 * status, then clears IsBusy. Each row holds a callback to UpdateSumWithBusyCheck, so editing a
 * row recomputes everything, and the IsBusy guard skips that while loading or while another
 * recompute runs. Print and export build a report from the current state.
 */
#nullable disable
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ExhaustiveMatching;
using Logic.Config;
using Logic.Extensions;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.HelperModels.Enums;
using Logic.Localization;
using Logic.Processors;
using Logic.Reports;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;



namespace Logic.ViewModels
{
    public partial class PodlimitViewModel : BaseViewModel
    {
        #region Private fields

        private readonly ILogger<PodlimitViewModel> _logger;

        private readonly LanguageCode _lang;

        private readonly RuleType _ruleType;

        /// <summary>
        /// At most one of these is set, by the matching constructor overload. Both stay null with
        /// the single-argument constructor.
        /// </summary>
        private readonly IEnumerable<NlItems>?  _nlItemsToLoad;
        private readonly IEnumerable<ChlItems>? _chlItemsToLoad;
        
        private readonly IMatterSearcher _matterSearcher;


        /// <summary>
        /// Loaded in LoadUiLanguage. UpdateSum copies one of them into PossibleTitle on every
        /// recompute.
        /// </summary>
        private string _possibleText;
        private string _impossibleText;

        /// <summary>
        /// Loaded in LoadUiLanguage. UpdateCommonLoad copies one of them into CommonLoadStatusText
        /// after each check.
        /// </summary>
        private string _commonLoadAllowedText;
        private string _commonLoadDeniedText;
        /// <summary>
        /// One checker is reused for every check. Its Matters list is cleared and refilled from
        /// Matters each time UpdateCommonLoad runs.
        /// </summary>
        private readonly CommonLoad _commonLoad;

        #endregion

        #region Observable properties

        [ObservableProperty]
        private bool _showCat0;

        [ObservableProperty]
        private decimal _sum;

        [ObservableProperty]
        private string _addTitle;

        [ObservableProperty]
        private string _amountTitle;

        [ObservableProperty]
        private string _caseClassTitle;

        [ObservableProperty]
        private string _classCodeTitle;

        [ObservableProperty]
        private string _classTitle;

        [ObservableProperty]
        private string _commonLoadStatusText;

        [ObservableProperty]
        private string _deleteTitle;

        [ObservableProperty]
        private string _helpTitle;

        [ObservableProperty]
        private string _hintTitle;

        [ObservableProperty]
        private string _nameTitle;

        [ObservableProperty]
        private string _possibleTitle;

        [ObservableProperty]
        private string _unTitle;

        [ObservableProperty]
        private string _unitTitle;

        #endregion

        #region Properties

        /// <summary>
        /// Every PodlimitUnit value, in enum order.
        /// </summary>
        public List<PodlimitUnit> Units { get; }

        /// <summary>
        /// Starts true, so an empty list shows as allowed before the first check runs.
        /// </summary>
        [ObservableProperty]
        private bool _isCommonLoadAllowed = true;

        [ObservableProperty]
        private bool _possible = true;

        public DarkObservableCollection<PodlimitDto> Matters { get; } = new();
        public DarkObservableCollection<string>   Hints   { get; } = new();

        /// <summary>
        /// Holds five entries, for categories 0 through 4. They are created once in the constructor
        /// and then updated in place.
        /// </summary>
        public List<PodlimitCategorySumDto> CategorySums { get; } = new(); 

        #endregion

        #region Constructors

        public PodlimitViewModel(LanguageCode lang)
        {
            // IsBusy is set from construction on, so row callbacks fired while loading are ignored
            // until InitializeAsync clears it.
            IsBusy = true;
            _logger = DI.GetLogger<PodlimitViewModel>();
            _matterSearcher = DI.Resolve<IMatterSearcher>();
            _ruleType = StaticConfig.Rule;
            
            _lang = lang;

            _commonLoad = new();

            var units = Enum.GetValues(typeof(PodlimitUnit)).Cast<PodlimitUnit>().ToList();
            Units = units;
            
            InitializeCategorySums();

            // Any add or remove also raises a change for the Matters property itself, so bindings
            // that watch that property refresh.
            Matters.CollectionChanged += (_, _) => OnPropertyChanged(nameof(Matters));
        }

        public PodlimitViewModel(LanguageCode lang, IEnumerable<NlItems> nlItemsToLoad) : this(lang)
            => _nlItemsToLoad = nlItemsToLoad;

        public PodlimitViewModel(LanguageCode lang, IEnumerable<ChlItems> chlItemsToLoad) : this(lang)
            => _chlItemsToLoad = chlItemsToLoad;

        #endregion
        
        #region Overrides of BaseViewModel

        protected override PellaToVersion[] GetSupportedVersions() => VersionsSupportedByFeature.Underlimit;

        /// <summary>
        /// The texts must load first, because UpdateSum and UpdateCommonLoad copy them into the
        /// titles. With no items to load, UpdateSum never runs here, so Sum stays 0 and Possible
        /// stays true.
        /// </summary>
        public override async Task InitializeAsync()
        {
            await LoadUiLanguage();
            await LoadMattersFromNl();
            await LoadMattersFromChl();
            UpdateCommonLoad();
            IsBusy = false;
        }

        private async Task LoadMattersFromChl()
        {
            // With no items, this returns before UpdateSum.
            if (_chlItemsToLoad == null || !_chlItemsToLoad.Any()) return;
            foreach (var item in _chlItemsToLoad)
            {
                // An item whose LatkaId matches no record in the searcher's source data is skipped
                // without notice.
                var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.LatkaId);
                if (matter == null) continue;
                
                var matterDto = await CreatePodlimitDtoFromChlItem(item, matter);
                Matters.Add(matterDto);
            }

            // Called directly rather than through UpdateSumWithBusyCheck, because IsBusy is still
            // set here and the guarded call would return at once.
            await UpdateSum();
        }

        private async Task<PodlimitDto> CreatePodlimitDtoFromChlItem(ChlItems item, DecryptableZenrenex matter)
        {
            // "Kg" and any unknown text map to Kg, and "L" maps to litres. "m3" is turned into
            // litres by the multiplier, so 2.5 m3 becomes 2500 L.
            var(unit, countMultiplier) = item.Unit switch
            {
                "Kg" => (PodlimitUnit.Kg, 1),
                "L"  => (PodlimitUnit.L, 1),
                "m3" => (PodlimitUnit.L, 1000),
                _    => (PodlimitUnit.Kg, 1)
            };
            
            // A null Pocet counts as 0. The amount is rounded to a whole number with halves going
            // away from zero, so 12.5 becomes 13.
            var amount = Math.Round(item.Pocet.GetValueOrDefault() * countMultiplier, 0, MidpointRounding.AwayFromZero);

            // The row's callback goes through the busy guard, so it does nothing while IsBusy is
            // set.
            return new PodlimitDto(async () => await UpdateSumWithBusyCheck())
            {
                OriginalMatter = matter,
                Un             = matter.Un,
                Name           = await matter.GetFullNameByLangAsync(CryptorService, _lang),
                Class          = matter.P3a,
                ClassCode      = matter.P3b,
                CaseClass      = matter.P4,
                ActualClass    = matter.P15,
                Amount         = amount,
                Unit           = unit
            };
        }

        private async Task LoadMattersFromNl()
        {
            if (_nlItemsToLoad == null || !_nlItemsToLoad.Any()) return;
            foreach (var nlItem in _nlItemsToLoad)
            {
                var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == nlItem.LatkaId);
                if (matter == null) continue;

                var matterDto = await CreatePodlimitDtoFromNlItem(nlItem, matter);
                Matters.Add(matterDto);
            }

            await UpdateSum();
        }

        private async Task<PodlimitDto> CreatePodlimitDtoFromNlItem(NlItems nlItem, DecryptableZenrenex matter)
        {
            // A positive Hmotnost picks Kg. A zero, negative or null weight picks litres taken
            // from Objem times 1000, so an Objem of 0.75 gives 750 L.
            var unit = nlItem.Hmotnost > 0
                ? PodlimitUnit.Kg
                : PodlimitUnit.L;

            var amount = unit switch
            {
                PodlimitUnit.Kg => Math.Round(nlItem.Hmotnost.GetValueOrDefault(), 0, MidpointRounding.AwayFromZero),
                _               => Math.Round(nlItem.Objem.GetValueOrDefault() * 1000, 0, MidpointRounding.AwayFromZero)
            };

            return new PodlimitDto(async () => await UpdateSumWithBusyCheck())
            {
                OriginalMatter = matter,
                Un             = matter.Un,
                Name           = await matter.GetFullNameByLangAsync(CryptorService, _lang),
                Class          = matter.P3a,
                ClassCode      = matter.P3b,
                CaseClass      = matter.P4,
                ActualClass    = matter.P15,
                Amount         = amount,
                Unit           = unit
            };
        }

        /// <summary>
        /// Used for matters picked in search. Amount and Unit are not set, so they keep
        /// PodlimitDto's defaults.
        /// </summary>
        private async Task<PodlimitDto> CreatePodlimitDto(DecryptableZenrenex matter, ICryptor cryptor)
        {
            return new PodlimitDto(async () => await UpdateSumWithBusyCheck())
            {
                OriginalMatter = matter,
                Un             = matter.Un,
                Name           = await matter.GetFullNameByLangAsync(cryptor, _lang),
                Class          = matter.P3a,
                ClassCode      = matter.P3b,
                CaseClass      = matter.P4,
                ActualClass    = matter.P15,
            };
        }

        /// <summary>
        /// The lookups run on a pool thread and share one context, which is disposed when the
        /// lambda ends.
        /// </summary>
        private async Task LoadUiLanguage()
        {
            await Task.Run(() =>
            {
                using var context = DbHelper.GetContext();
                var lang = _lang.ToString();

                // Titles
                Title          = DbHelper.GetWord(context, "STitle"    + _ruleType.Text, "podlimit", lang);
                UnTitle        = DbHelper.GetWord(context, "SUN",        "podlimit", lang);
                NameTitle      = DbHelper.GetWord(context, "SName",      "podlimit", lang);
                ClassTitle     = DbHelper.GetWord(context, "SClass",     "podlimit", lang);
                ClassCodeTitle = DbHelper.GetWord(context, "SClassCode", "podlimit", lang);
                CaseClassTitle = DbHelper.GetWord(context, "SCaseClass", "podlimit", lang);
                AmountTitle    = DbHelper.GetWord(context, "SCount",     "podlimit", lang);
                UnitTitle      = DbHelper.GetWord(context, "SUnit",      "podlimit", lang);

                // Hints
                HintTitle = DbHelper.GetWord(context, "SUnits", "podlimit", lang);

                Hints.Add(DbHelper.GetWord(context, "SHelp1", "podlimit", lang));
                Hints.Add(DbHelper.GetWord(context, "SHelp2", "podlimit", lang));
                Hints.Add(DbHelper.GetWord(context, "SHelp3", "podlimit", lang));
                Hints.Add(DbHelper.GetWord(context, "SHelp4", "podlimit", lang));

                // Possible
                _possibleText   = DbHelper.GetWord(context, "SPossible"   + _ruleType.Text, "podlimit", lang);
                // Keys with the _ruleType.Text suffix make the title and the possible/impossible
                // texts depend on the configured rule.
                _impossibleText = DbHelper.GetWord(context, "SImpossible" + _ruleType.Text, "podlimit", lang);
                PossibleTitle   = _possibleText;

                // Buttons
                AddTitle    = DbHelper.GetWord(context, "SAdd",    "podlimit", lang);
                DeleteTitle = DbHelper.GetWord(context, "SDelete", "podlimit", lang);
                // The help title comes from the "main" section, while the common-load texts below
                // come from "spol-nakl".
                HelpTitle   = DbHelper.GetWord(context, "SHelp",   "main",     lang);

                // Common load
                _commonLoadAllowedText = DbHelper.GetWord(context, "SAllowed", "spol-nakl", _lang.ToString());
                _commonLoadDeniedText  = DbHelper.GetWord(context, "SDeny",    "spol-nakl", _lang.ToString());
                // The status starts as allowed, to match the default of IsCommonLoadAllowed.
                CommonLoadStatusText = _commonLoadAllowedText;
            }).ConfigureAwait(false);
        }

        #endregion

        #region Commands

        [RelayCommand]
        private async Task FindMatter()
        {
            // The search view is given AddMatter as the callback for a picked matter.
            await NavigatorService.PushSearchViewAsync(AddMatter, true);
        }

        [RelayCommand]
        private async Task AddMatter(DecryptableZenrenex matter)
        {
            await AddMatters(new List<DecryptableZenrenex> { matter });
        }

        private async Task AddMatters(IEnumerable<DecryptableZenrenex> matters)
        {
            // This branch only logs and returns. Nothing is added and no recompute runs.
            if (matters == null || matters.Count() == 0)
            {
                _logger.LogError("Matters are null or empty");
                return;
            }

            var cryptor = CryptorService;
            foreach (var matter in matters)
            {
                var matterDto = await CreatePodlimitDto(matter, cryptor);
                Matters.Add(matterDto);
            }

            // The recompute is guarded. A call made while busy still adds the rows but skips the
            // sums.
            await UpdateSumWithBusyCheck();
        }

        [RelayCommand]
        private async Task DeleteMatter(PodlimitDto matter)
        {
            // The sums are recomputed even if the row was not in the list.
            Matters.Remove(matter);
            await UpdateSumWithBusyCheck();
        }
        
        private async Task UpdateSumWithBusyCheck()
        {
            // Overlapping recomputes are prevented. A second call made while one runs returns at
            // once and is not queued.
            if (IsBusy) return;
            IsBusy = true;
            await UpdateSum();
            UpdateCommonLoad();
            IsBusy = false;
        }

        #endregion

        #region Private methods

        private void UpdateCommonLoad()
        {
            // The list is cleared and rebuilt on every run, so deleted rows drop out of the check.
            // Each row passes its source record and that record's Id.
            _commonLoad.Matters.Clear();
            
            foreach (var mattersGroup in Matters)
            {
                _commonLoad.AddMatter(mattersGroup.OriginalMatter, mattersGroup.OriginalMatter.Id);
            }
            
            _commonLoad.RunCheck();
            var denialExists = _commonLoad.DenialExists();
            // Both the flag and the status text follow DenialExists after RunCheck.
            IsCommonLoadAllowed = !denialExists;
            CommonLoadStatusText = denialExists ? _commonLoadDeniedText : _commonLoadAllowedText;
        }

        private async Task UpdateSum()
        {
            await Task.Run(() =>
            {
                UpdateCategorySums();
                // The category sums are computed first, then the overall sum over all rows. For
                // example, rows worth 600 and 300 points give 900, which counts as possible.
                // Adding one row without a limit adds 0 to the sum but makes Possible false.
                var sum = CalculateSum(Matters);
                Sum      = sum;
                // The exemption applies only when the total points are between 0 and 1000
                // inclusive and no matter is without a limit (-1, category 0).
                Possible = sum is >= 0 and <= 1000 && Matters.All(a => UnderLimit.Calculate(a.ActualClass, a.Un, a.Amount) >= 0);
                PossibleTitle = Possible ? _possibleText : _impossibleText;
            });
        }

        private void InitializeCategorySums()
        {
            // Only categories 0 to 4 get an entry. A row whose ActualClass is any other text still
            // counts toward the overall Sum, but in no category.
            for (int i = 0; i < 5; i++)
            {
                CategorySums.Add(new PodlimitCategorySumDto(i));
            }
        }

        private void UpdateCategorySums()
        {
            foreach (var categorySum in CategorySums)
            {
                // The match is done on text, comparing ActualClass with the category number
                // written out, such as "2".
                var matters = Matters.Where(a => a.ActualClass == categorySum.CategoryNumber.ToString());
                if (matters.Any() == false)
                {
                    // An empty category is reset to 0, so a category emptied by a delete does not
                    // keep its old total.
                    categorySum.Sum = 0;
                    continue;
                }
                
                categorySum.Sum = CalculateSum(matters);
            }
        }

        private decimal CalculateSum(IEnumerable<PodlimitDto> matters)
        {
            // Each matter's points come from UnderLimit.Calculate using its transport category, UN
            // number and amount. The -1 of a matter without a limit (category 0) adds no points.
            return matters.Sum(a => Math.Max(0, UnderLimit.Calculate(a.ActualClass, a.Un, a.Amount)));
        }

        [RelayCommand]
        private async Task ShowHint()
        {
            // The hints are joined with a blank line between each pair.
            var value = string.Join(Environment.NewLine + Environment.NewLine, Hints);
            await AlertsService.DisplayAlert(HintTitle, value, Gen.common_ok);
        }

        /// <summary>
        /// Each print or export builds a new report from the current state.
        /// </summary>
        [RelayCommand]  private async Task PrintAsync()          => await CreateReport().PrintAsync();
        [RelayCommand]  private async Task PrintPreviewAsync()   => await CreateReport().PrintPreviewAsync();
        [RelayCommand]  private async Task ExportPdfAsync()      => await CreateReport().GetPathAndExportToPdfAsync(Title);
        [RelayCommand]  private async Task ExportDocxAsync()     => await CreateReport().GetPathAndExportToDocxAsync(Title);

        private ReportPodlimit CreateReport()
        {
            // The report takes the values from the last recompute. Nothing is recalculated before
            // it is built.
            return new(Matters, CategorySums, IsCommonLoadAllowed, CommonLoadStatusText, PossibleTitle, Sum, _lang);
        }
        
        #endregion
    }
}
