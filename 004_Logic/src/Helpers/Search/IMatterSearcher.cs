/*
 * Searches matters, with SourceData holding the loaded items and FilteredData the matches. A basic
 * search uses the filter text and a SearchMode, and an advanced search uses AdvancedSearchOptions.
 * Each search is available both as an async method and as an ICommand, alongside a cancel command
 * and the IsSearching flag. EnsureDataLoadedAsync takes the ZenrenexVersion whose data is wanted.
 */
using DarkHelpers;
using Logic.HelperModels;
using System.Windows.Input;

namespace Logic.Helpers.Search
{
    public interface IMatterSearcher
    {
        DarkObservableCollection<DecryptableZenrenex> FilteredData { get; }
        DarkObservableCollection<DecryptableZenrenex> SourceData { get; }

        string BasicFilterText { get; set; }
        SearchMode BasicSearchMode { get; set; }
        List<SearchMode> SearchModes { get; }

        SearchOptions AdvancedSearchOptions { get; }

        bool IsSearching { get; }
        bool ShowAllItemsWhenFilterEmpty { get; set; }

        ICommand BasicSearchCommand { get; }
        ICommand AdvancedSearchCommand { get; }
        ICommand CancelSearchCommand { get; }
        Task BasicSearchAsync();
        Task AdvancedSearchAsync();

        Task EnsureDataLoadedAsync(ZenrenexVersion version);
    }
}
