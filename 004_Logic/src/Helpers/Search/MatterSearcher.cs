/*
 * Holds every matter of one loaded version and filters it into FilteredData, either by one text in
 * a chosen mode or by several field filters combined with And or Or. EnsureDataLoadedAsync has to
 * fill SourceData first, and it reloads from the database only when the version number differs
 * from the loaded one. Both search commands go through SearchAsync. It can debounce with a delay,
 * drops the request while a search is running, clears the results, runs the filter on a pool
 * thread with a cancellation token, and then replaces FilteredData. Every match is a
 * case-insensitive regex search on the escaped filter text, so the text is found literally as a
 * substring anywhere in a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using DarkHelpers;
using DarkHelpers.Commands;
using ExhaustiveMatching;
using Logic.Config;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Logic.Helpers.Search
{
    public partial class MatterSearcher : ObservableObject, IMatterSearcher
    {
        /// <summary>
        /// Used by GetFullNameByLang to produce the name of a matter in _lang.
        /// </summary>
        private readonly ICryptor _cryptor;
        private readonly LanguageCode _lang;

        /// <summary>
        /// Zero turns the debounce in ShouldQuitAfterDelay off.
        /// </summary>
        private readonly TimeSpan _searchDelay;
        /// <summary>
        /// A match that runs longer throws RegexMatchTimeoutException, which is not an
        /// OperationCanceledException and so leaves SearchAsync through its finally block only.
        /// </summary>
        private readonly TimeSpan _regexTimeout = TimeSpan.FromMilliseconds(250);

        /// <summary>
        /// Set while EnsureDataLoaded is loading, so that a second call made meanwhile returns at
        /// once.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Null until the first load; only its Num is compared to decide whether to reload.
        /// </summary>
        private ZenrenexVersion? _loadedVersion;
        /// <summary>
        /// Cancels the token source of the most recently started search; Cancel invokes it.
        /// </summary>
        private Action? _searchCancelAction;

        /// <summary>
        /// BasicFilterText, BasicSearchMode and AdvancedSearchOptions are read only when the search
        /// func runs, which is after the debounce delay.
        /// </summary>
        [ObservableProperty] private string? _basicFilterText;
        [ObservableProperty] private bool _isSearching;
        [ObservableProperty] private SearchMode _basicSearchMode;

        /// <summary>
        /// Every SearchMode value, in enum order, as choices for BasicSearchMode.
        /// </summary>
        public List<SearchMode> SearchModes { get; }

        /// <summary>
        /// When the basic text is empty, or every advanced filter text is empty, true yields all of
        /// SourceData and false yields nothing.
        /// </summary>
        public bool ShowAllItemsWhenFilterEmpty { get; set; } = true;

        public bool SearchSynonyms { get; set; } = true;

        public DarkObservableCollection<DecryptableZenrenex> SourceData { get; } = new();
        public DarkObservableCollection<DecryptableZenrenex> FilteredData { get; } = new();

        public SearchOptions AdvancedSearchOptions { get; }

        public ICommand BasicSearchCommand { get; }
        public ICommand AdvancedSearchCommand { get; }
        public ICommand CancelSearchCommand { get; }
        /// <summary>
        /// Bumped by each delayed search request; a request whose signature is no longer the latest
        /// after its delay gives up.
        /// </summary>
        private int _latestSearchSignature = int.MinValue;

        /// <summary>
        /// No delay, so each search runs immediately without debouncing.
        /// </summary>
        public MatterSearcher()
            : this(TimeSpan.Zero)
        { }

        public MatterSearcher(TimeSpan searchDelay)
        {
            _searchDelay = searchDelay;

            _cryptor = DI.Resolve<ICryptor>();
            // The language is read once here, so later changes of the setting do not affect this
            // instance.
            _lang = DI.Resolve<IAppSettings>().PrefferedLanguage.Value;

            BasicSearchCommand = new DarkAsyncCommand(BasicSearchAsync);
            AdvancedSearchCommand = new DarkAsyncCommand(AdvancedSearchAsync);
            CancelSearchCommand = new DarkCommand(Cancel);

            var fields = Enum.GetValues(typeof(SearchField)).Cast<SearchField>();
            var relations = Enum.GetValues(typeof(SearchFilterRelationship)).Cast<SearchFilterRelationship>();

            // Two default filter rows, numbered 1 and 2, start on Name and Class, each offering
            // every SearchField, and are combined with Or.
            AdvancedSearchOptions = new SearchOptions(new List<SearchFilter>
            {
                new SearchFilter(1, fields, SearchField.Name),
                new SearchFilter(2, fields, SearchField.Class)
            }, relations, SearchFilterRelationship.Or);

            SearchModes = Enum.GetValues<SearchMode>().ToList();
        }

        private void Cancel()
        {
            // Only the latest search can be cancelled; before any search has started, nothing
            // happens.
            _searchCancelAction?.Invoke();
        }

        public async Task BasicSearchAsync()
        {
            await SearchAsync(token => BasicFilterDataAsync(BasicFilterText, BasicSearchMode, token));
        }

        public async Task AdvancedSearchAsync()
        {
            await SearchAsync(token => AdvancedFilterDataAsync(AdvancedSearchOptions, token));
        }

        private async Task SearchAsync(Func<CancellationToken, Task<IEnumerable<DecryptableZenrenex>>> searchFunc)
        {
            // The debounce runs first. A request superseded during the delay quits, and a request
            // arriving while a search runs is dropped rather than queued.
            if (await ShouldQuitAfterDelay())
                return;
            if (IsSearching)
                return;

            IsSearching = true;
            // Results are cleared up front, so the list stays empty while searching and after a
            // cancellation.
            FilteredData.Clear();

            var cancelTokenSource = new CancellationTokenSource();
            // Each search replaces the action, so Cancel always targets the newest token source.
            _searchCancelAction = () => { cancelTokenSource.Cancel(); };

            //May throw OperationCanceledException
            try
            {
                var data = await searchFunc.Invoke(cancelTokenSource.Token);
                FilteredData.ReplaceRange(data);
            }
            catch (OperationCanceledException)
            {
                // A cancelled search leaves FilteredData empty.
                _searchCancelAction = null;
            }
            finally
            {
                // Runs whether the search finished, was cancelled or threw, so the next search is
                // never blocked.
                IsSearching = false;
            }
        }

        private async Task<IEnumerable<DecryptableZenrenex>> BasicFilterDataAsync(
            string? filterText, SearchMode mode, CancellationToken token
        )
        {
            // Passing the token to Task.Run too means a search cancelled before the task starts
            // ends with OperationCanceledException without scanning.
            return await Task.Run(() =>
            {
                if (string.IsNullOrEmpty(filterText))
                {
                    if (ShowAllItemsWhenFilterEmpty == false)
                        return Enumerable.Empty<DecryptableZenrenex>();
                    return SourceData.AsEnumerable();
                }

                var result = new List<DecryptableZenrenex>();

                foreach (var matter in SourceData)
                {
                    // Checked once per matter, so a cancel stops the scan after at most one more
                    // item.
                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();

                    if (MatchesMatterBasicFilter(matter, filterText, mode))
                        result.Add(matter);
                }

                return result;
            }, token);
        }

        /// <summary>
        /// Filters <paramref name="matter"/> by <paramref name="filterText"/>.
        /// </summary>
        private bool MatchesMatterBasicFilter(DecryptableZenrenex matter, string filterText, SearchMode mode)
        {
            // Escaping makes the text literal: for example "1.5" would otherwise also match "125",
            // because "." matches any character.
            var escapedFilter = Regex.Escape(filterText);

            // The mode picks the field searched: Un, the full name in _lang, or AllSynonyms. An
            // undefined enum value throws.
            return mode switch
            {
                SearchMode.Un => FieldMatchesEscapedFilter(matter.Un, escapedFilter),
                SearchMode.Name => MatchesMatterBasicFilter_Name(matter, escapedFilter),
                SearchMode.NameAndSynonyms => FieldMatchesEscapedFilter(matter.AllSynonyms, escapedFilter),
                _ => throw ExhaustiveMatch.Failed(mode)
            };
        }

        private bool MatchesMatterBasicFilter_Name(DecryptableZenrenex matter, string escapedFilterText)
        {
            // The name is produced through _cryptor on every call, once per matter per search.
            var name = matter.GetFullNameByLang(_cryptor, _lang);
            return FieldMatchesEscapedFilter(name, escapedFilterText);
        }

        private async Task<IEnumerable<DecryptableZenrenex>> AdvancedFilterDataAsync(
            SearchOptions options, CancellationToken token
        )
        {
            return await Task.Run(() =>
            {
                // Inactive rows count as empty here, so past this branch at least one filter is
                // active.
                if (options.Filters.All(a => string.IsNullOrEmpty(a.FilterText)))
                {
                    if (ShowAllItemsWhenFilterEmpty == false)
                        return Enumerable.Empty<DecryptableZenrenex>();
                    return SourceData.AsEnumerable();
                }

                var result = new List<DecryptableZenrenex>();

                foreach (var matter in SourceData)
                {
                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();

                    // Only active rows are evaluated. Select is lazy and All/Any stop early, so
                    // with Or the remaining filters are skipped after the first hit. Example: Name
                    // "acid" and Class "8" with And keep a matter only when both fields contain
                    // their text; with Or either one suffices.
                    var matches = options.Filters
                        .Where(a => a.IsActive)
                        .Select(a => MatterMatchesFilter(matter, a));

                    var add = options.Relationship switch
                    {
                        SearchFilterRelationship.And => matches.All(a => a == true),
                        SearchFilterRelationship.Or => matches.Any(a => a == true),
                        _ => throw ExhaustiveMatch.Failed(options.Relationship),
                    };

                    if (add)
                        result.Add(matter);
                }

                return result;
            }, token);
        }

        /// <summary>
        /// Filters <paramref name="matter"/> by <paramref name="filter"/>.
        /// </summary>
        private bool MatterMatchesFilter(DecryptableZenrenex matter, SearchFilter filter)
        {
            // An empty text never matches. IsActive applies the same test, so rows reaching here
            // from AdvancedFilterDataAsync always take the branch below.
            var matches = !string.IsNullOrEmpty(filter.FilterText);
            if (matches)
            {
                matches = filter.Field switch
                {
                    SearchField.Name => MatchesMatterFilter_Name(matter, filter.FilterText),
                    SearchField.UnNumber => MatchesMatterFilter_Un(matter, filter.FilterText),
                    SearchField.Class => MatchesMatterFilter_Class(matter, filter.FilterText),
                    SearchField.ClassCode => MatchesMatterFilter_ClassCode(matter, filter.FilterText),
                    SearchField.SpecialLaw => MatchesMatterFilter_SpecialLaw(matter, filter.FilterText),
                    SearchField.SafetySigns => MatchesMatterFilter_SafetySigns(matter, filter.FilterText),
                    SearchField.CaseGroup => MatchesMatterFilter_CaseGroup(matter, filter.FilterText),
                    _ => throw ExhaustiveMatch.Failed(filter.Field)
                };
            }

            return matches;
        }

        private bool MatchesMatterFilter_Name(DecryptableZenrenex matter, string filterText)
        {
            var name = matter.GetFullNameByLang(_cryptor, _lang);

            var escapedFilter = Regex.Escape(filterText);

            // The Name field matches on the localized full name, or else on any synonym.
            if (FieldMatchesEscapedFilter(name, escapedFilter))
                return true;
            return FieldMatchesEscapedFilter(matter.AllSynonyms, escapedFilter);
        }

        private bool MatchesMatterFilter_Un(DecryptableZenrenex matter, string filterText)
        {
            return FieldMatchesFilter(matter.Un, filterText);
        }

        private bool MatchesMatterFilter_Class(DecryptableZenrenex matter, string filterText)
        {
            return FieldMatchesFilter(matter.P3a, filterText);
        }

        private bool MatchesMatterFilter_ClassCode(DecryptableZenrenex matter, string filterText)
        {
            return FieldMatchesFilter(matter.P3b, filterText);
        }

        private bool MatchesMatterFilter_SpecialLaw(DecryptableZenrenex matter, string filterText)
        {
            // The set of fields searched for the special law depends on the configured rule type.
            return StaticConfig.Rule.Type switch
            {
                RuleNum.ZENRENEX => MatchesMatterFilter_SpecialLaw_ZENRENEX(matter, filterText),
                RuleNum.RID => MatchesMatterFilter_SpecialLaw_RID(matter, filterText),
                RuleNum.ADNR => throw new NotImplementedException(),
                _ => throw ExhaustiveMatch.Failed(StaticConfig.Rule.Type),
            };
        }

        private bool MatchesMatterFilter_SafetySigns(DecryptableZenrenex matter, string filterText)
        {
            return FieldMatchesFilter(matter.P5, filterText);
        }

        private bool MatchesMatterFilter_CaseGroup(DecryptableZenrenex matter, string filterText)
        {
            return FieldMatchesFilter(matter.P4, filterText);
        }

        private bool MatchesMatterFilter_SpecialLaw_ZENRENEX(DecryptableZenrenex matter, string filterText)
        {
            // Escaped once and reused for all seven fields; the first field that contains the text
            // returns true.
            var escapedFilter = Regex.Escape(filterText);

            if (FieldMatchesEscapedFilter(matter.P6, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P9a, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P13, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P16, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P17, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P18, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P19, escapedFilter))
                return true;

            return false;
        }

        private bool MatchesMatterFilter_SpecialLaw_RID(DecryptableZenrenex matter, string filterText)
        {
            // Shares P6 and P9a with the ZENRENEX variant, but uses the rid columns for P13
            // through P19.
            var escapedFilter = Regex.Escape(filterText);

            if (FieldMatchesEscapedFilter(matter.P6, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P9a, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P13rid, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P16rid, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P17rid, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P18rid, escapedFilter))
                return true;
            if (FieldMatchesEscapedFilter(matter.P19rid, escapedFilter))
                return true;

            return false;
        }

        /// <summary>
        /// Escapes filterText itself, whereas FieldMatchesEscapedFilter expects it already escaped
        /// so that callers testing several fields escape only once.
        /// </summary>
        private bool FieldMatchesFilter(string? text, string filterText)
        {
            // A null or empty field never matches.
            if (string.IsNullOrEmpty(text))
                return false;
            return Regex.IsMatch(
                text,
                Regex.Escape(filterText),
                RegexOptions.IgnoreCase,
                _regexTimeout
            );
        }

        private bool FieldMatchesEscapedFilter(string? text, string escapedFilter)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            return Regex.IsMatch(
                text,
                escapedFilter,
                RegexOptions.IgnoreCase,
                _regexTimeout
            );
        }

        /// <summary>
        /// Loads <see cref="SourceData"/> in background if nessessary.
        /// </summary>
        public async Task EnsureDataLoadedAsync(ZenrenexVersion version)
        {
            // LongRunning hints at a dedicated thread for the blocking database load.
            // ConfigureAwait(false) resumes off the caller's context.
            await Task
                .Factory
                .StartNew(() => EnsureDataLoaded(version), TaskCreationOptions.LongRunning)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Loads <see cref="SourceData"/> if nessessary.
        /// </summary>
        private void EnsureDataLoaded(ZenrenexVersion version)
        {
            // A call during an ongoing load returns without waiting and without checking its
            // version.
            if (_initializing == true)
                return;
            _initializing = true;

            // A version with the same Num as the loaded one is a no-op.
            if (_loadedVersion == null || _loadedVersion.Num != version.Num)
            {
                // Clears both lists and all filter texts before the new version's matters are
                // added.
                Clear();
                var matters = GetMatters(version);
                SourceData.AddRange(matters);

                _loadedVersion = version;
            }

            _initializing = false;
        }

        /// <summary>
        /// All matters of the version ordered by Un, each with its synonyms for the synonym search.
        /// The demo edition offers only the matters of <see cref="Constants.DemoUnNumbers"/>.
        /// </summary>
        private List<DecryptableZenrenex> GetMatters(ZenrenexVersion version)
        {
            // The context is disposed when the method returns; both queries are materialized with
            // ToList before that.
            using var db = Data.DbHelper.GetContext();
            // Synonyms are grouped by Un. Indexing the lookup with a Un that has none yields an
            // empty sequence, not an exception.
            var synonyms = db.Synonyma
                .Where(a => a.Version == version.Code && a.Synonyma1 != null)
                .Select(a => new { a.Un, a.Synonyma1 })
                .ToList()
                .ToLookup(a => a.Un, a => a.Synonyma1!);

            var demo = StaticConfig.Version == PellaToVersion.Demo;
            return db.Zenrenex
                .Where(a => a.Version == version.Code)
                .Where(a => !demo || Constants.DemoUnNumbers.Contains(a.Un!))
                .OrderBy(a => a.Un)
                .AsEnumerable()
                .Select(a => DecryptableZenrenex.FromZenrenex(a, synonyms[a.Un]))
                .ToList();
        }

        private void Clear()
        {
            FilteredData.Clear();
            SourceData.Clear();
            _basicFilterText = null;
            AdvancedSearchOptions.Filters.ForEach(a => { a.FilterText = null; });
        }

        private int GenerateSearchSignature()
        {
            // Returns the next number after the latest and wraps MaxValue to MinValue instead of
            // overflowing. The first request after the initial MinValue gets MinValue + 1.
            const int MAX = int.MaxValue;
            const int MIN = int.MinValue;

            if (_latestSearchSignature != MAX)
                return _latestSearchSignature + 1;
            else
                return MIN;
        }

        private async Task<bool> ShouldQuitAfterDelay()
        {
            if (_searchDelay == TimeSpan.Zero)
                return false;

            var signature = GenerateSearchSignature();
            _latestSearchSignature = signature;

            // Any request that starts during this delay overwrites _latestSearchSignature. With a
            // 300 ms delay and requests at 0 and 100 ms, the first wakes at 300, sees a newer
            // signature and quits, and the second runs at 400.
            await Task.Delay(_searchDelay);

            return _latestSearchSignature != signature;
        }
    }
}
