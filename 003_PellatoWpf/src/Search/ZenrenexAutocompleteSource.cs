using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Logic.HelperModels;
using Logic.Helpers.Search;
using MaterialDesignExtensions.Model;

namespace Pellato.Wpf.Search;

/// <summary>
/// Autocomplete of substances: the typed text goes to its own <see cref="MatterSearcher"/>, whose
/// FilteredData holds the matches (DecryptableZenrenex) afterwards.
/// </summary>
public class ZenrenexAutocompleteSource : IAutocompleteSource
{
    public IMatterSearcher MatterSearcher { get; } = new MatterSearcher();

    public async Task LoadDataAsync(ZenrenexVersion version)
    {
        await MatterSearcher.EnsureDataLoadedAsync(version);
    }

    /// <summary>
    /// Digits search the UN numbers, anything else the names.
    /// </summary>
    public IEnumerable Search(string searchTerm)
    {
        MatterSearcher.BasicSearchMode = searchTerm.All(char.IsDigit) ? SearchMode.Un : SearchMode.Name;
        MatterSearcher.BasicFilterText = searchTerm;

        // The autocomplete asks on the UI thread and wants the result at once, while the search
        // finishes through that thread; so the thread keeps pumping until the search is done.
        var search = MatterSearcher.BasicSearchAsync();
        var frame = new DispatcherFrame();
        search.ContinueWith(_ => frame.Continue = false, TaskScheduler.Default);
        Dispatcher.PushFrame(frame);

        return MatterSearcher.FilteredData.ToList();
    }
}
