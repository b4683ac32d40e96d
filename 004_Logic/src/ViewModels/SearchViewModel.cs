/*
 * Wraps a matter searcher for a search page and passes the selected matter to a callback supplied
 * by the caller, which may be synchronous or async. Initialization loads three localized titles
 * and makes sure the searcher has data for the preferred version. Cleanup cancels a running
 * search. After a selection, the page closes itself when configured to. That setting comes from
 * the constructor argument, or from the platform default when the argument is null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.Config;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Helpers.Search;

namespace Logic.ViewModels;

public partial class SearchViewModel : BaseViewModel
{
    private readonly IAppSettings _settings;
    private readonly Action<DecryptableZenrenex> _matterSelectedCallback;
    private readonly Func<DecryptableZenrenex, Task> _matterSelectedAsyncCallback;
    private readonly bool _closeSearchWhenMatterSelected;

    public IMatterSearcher MatterSearcher { get; }
    
    [ObservableProperty]
    private string _fishTitle;

    [ObservableProperty]
    private string _deniedTitle;

    [ObservableProperty]
    private string _notTitle;

    /// <summary>
    /// Shared setup for both public constructors. Null falls back to PlatformConfig, while true or
    /// false overrides it.
    /// </summary>
    private SearchViewModel(bool? closeSearchWhenMatterSelected)
    {
        _settings = DI.Resolve<IAppSettings>();
        MatterSearcher = DI.Resolve<IMatterSearcher>();
        _closeSearchWhenMatterSelected = closeSearchWhenMatterSelected ?? PlatformConfig.CloseSearchWhenMatterSelected;
    }

    /// <summary>
    /// Only one of the two callbacks is ever set; the other stays null, and the null checks skip
    /// it.
    /// </summary>
    public SearchViewModel(Func<DecryptableZenrenex, Task> matterSelectedAsyncCallback, bool? closeSearchWhenMatterSelected)
        : this(closeSearchWhenMatterSelected)
    {
        _matterSelectedAsyncCallback = matterSelectedAsyncCallback;
    }
    
    public SearchViewModel(Action<DecryptableZenrenex> matterSelectedCallback, bool? closeSearchWhenMatterSelected)
        : this(closeSearchWhenMatterSelected)
    {
        _matterSelectedCallback = matterSelectedCallback;
    }

    [RelayCommand]
    private async Task LoadClickedAsync(DecryptableZenrenex matter)
    {
        // Ignores repeated taps while an earlier selection is still being handled.
        if (IsBusy) return;
        IsBusy = true;

        if (_matterSelectedAsyncCallback != null)
        {
            // The async callback is awaited before the page closes, so its work finishes first.
            await _matterSelectedAsyncCallback.Invoke(matter);
        }

        _matterSelectedCallback?.Invoke(matter);
        
        if (_closeSearchWhenMatterSelected)
        {
            await NavigatorService.PopAsync<SearchViewModel>(this);
        }

        IsBusy = false;
    }

    public override async Task InitializeAsync()
    {
        await LoadUiLanguageAsync();
        ZenrenexVersion prefferedVersion = _settings.GetPrefferedVersion();
        // Loads the searcher's data for the version chosen in the settings.
        await MatterSearcher.EnsureDataLoadedAsync(prefferedVersion);
    }

    public override Task CleanupAsync()
    {
        MatterSearcher.CancelSearchCommand.Execute(default);
        return Task.CompletedTask;
    }

    private async Task LoadUiLanguageAsync() 
    {
        // The titles are set on a background thread. ConfigureAwait(false) means the method does
        // not resume on the calling context.
        await Task.Run(() =>
        {
            using var db = DbHelper.GetContext();
            RuleType rule = StaticConfig.Rule;
            LanguageCode language = _settings.PrefferedLanguage.Value;
                
            FishTitle = DbHelper.GetWord(db, "SRyba", "way-bill-item", language.ToString());
            // The key suffixes come from the current rule, so the same screen shows different
            // titles under different rules.
            DeniedTitle = DbHelper.GetWord(db, "STransportDeny" + rule.C, "main", language.ToString());
            NotTitle = DbHelper.GetWord(db, "SNo" + rule.Text, "main", language.ToString());
        }).ConfigureAwait(false);
    }
}
