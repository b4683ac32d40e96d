/*
 * Keeps a source list and a filtered result list for a bindable search. SearchAsync runs the
 * supplied async predicate over a snapshot of Items, adds matches to SearchResults as they are
 * found, and sets Hint to a localized result count. The generated IsSearching, Filter and Hint
 * properties notify bindings. CancelSearch stops a running search through the action stored when
 * that search started.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Logic.Localization;

namespace Logic.Helpers;

public partial class Searcher<T> : ObservableObject
{
    private Action _searchCancelAction;
    protected readonly Func<T, string, Task<bool>> DetermineContainsFilterAsync;

    public DarkObservableCollection<T> Items { get; set; } = new();
    public DarkObservableCollection<T> SearchResults { get; set; } = new();

    [ObservableProperty]
    private bool _isSearching;

    [ObservableProperty]
    private string? _filter;

    [ObservableProperty]
    private string? _hint;

    public Searcher(Func<T, string, Task<bool>> determineContainsFilterAsync)
    {
        DetermineContainsFilterAsync = determineContainsFilterAsync;
    }

    //// Commands ////

    [RelayCommand]
    public async Task SearchAsync(string filter)
    {
        if (string.IsNullOrEmpty(filter))
        {
            SearchResults.Clear();

            Hint = GetHint(filter, 0);
            return;
        }

        // A call made while a search is running is dropped, not queued.
        if (IsSearching)
        {
            return;
        }

        IsSearching = true;
        SearchResults.Clear();

        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        // The action captures this search's token source, so CancelSearch affects only the latest
        // search.
        _searchCancelAction = () => cancellationTokenSource.Cancel();

        try
        {
            // Items is copied first, so edits to Items during the awaits don't break the loop.
            await SearchItemsAsync(Items.ToList(), filter, cancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            _searchCancelAction = null;
        }
        finally
        {
            IsSearching = false;
        }

        // A cancelled search still reports the count of matches found before it stopped.
        Hint = GetHint(filter, SearchResults.Count);
    }

    private string GetHint(string filter, int resultsCount)
    {
        return $"{Gen.common_results} {Gen.common_for.ToLower()} \"{filter}\": {resultsCount}";
    }

    protected virtual async Task SearchItemsAsync(IList<T> items, string filter, CancellationToken token)
    {
        foreach (T item in items)
        {
            // This is checked once per item, so cancellation takes effect between predicate calls,
            // not during one.
            if (token.IsCancellationRequested)
            {
                token.ThrowIfCancellationRequested();
            }

            if (await DetermineContainsFilterAsync.Invoke(item, filter))
            {
                SearchResults.Add(item);
            }
        }
    }

    public void Clear()
    {
        Items.Clear();
        SearchResults.Clear();
        Filter = null;
        Hint = null;
    }

    [RelayCommand]
    private void ClearSearch()
    {
        SearchResults.Clear();
        Hint = null;
        Filter = null;
    }

    [RelayCommand]
    public void CancelSearch()
    {
        _searchCancelAction?.Invoke();
    }
}
