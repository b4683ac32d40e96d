/*
 * Lets the user pick a tank type and a tank code, then lists which of the supplied matters may be
 * carried under that pair. InitializeAsync loads a localized title, fills a fixed list of tank
 * types (selecting the first), and loads the tank codes for the version from the database.
 * Changing either selection starts a cancellable background search once both are set, and the
 * search fills FoundMatters. Picking a found matter sends its Un through the communicator as a
 * Latka link.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Logic.ViewModels;
public partial class KcLatkyViewModel : BaseViewModel
{
    private readonly ILogger<KcLatkyViewModel> _logger;
    private readonly ICommunicator<CommunicatorMessage> _communicator;
    private readonly ICryptor _cryptor;
    private readonly ZenrenexVersion _version;
    private readonly LanguageCode _lang;
    private readonly RuleType _ruleType;
    private readonly List<KcMatterDto> _matters;
    /// <summary>
    /// Set only while a search runs, so CancelSearch cancels that search's token; it is cleared in
    /// the finally block, so a later cancel does nothing.
    /// </summary>
    private Action? _cancelSearchAction;

    [ObservableProperty]
    private string _tankCarTitle;

    private TankCodeDto? _selectedTankCode;
    public TankCodeDto? SelectedTankCode
    {
        get => _selectedTankCode;
        set
        {
            // SetProperty returns false for an unchanged value, so reselecting the same item does
            // not restart the search. The handler runs fire-and-forget, with its errors going to
            // TaskErrorHandlerService.
            if (SetProperty(ref _selectedTankCode, value))
                _ = SelectedTankCodeChanged(value).SafeFireAndForget(TaskErrorHandlerService);
        }
    }

    private TankTypeDto? _selectedTankType;
    public TankTypeDto? SelectedTankType
    {
        get => _selectedTankType;
        set
        {
            if (SetProperty(ref _selectedTankType, value))
                _ = SelectedTankTypeChanged(value).SafeFireAndForget(TaskErrorHandlerService);
        }
    }

    private KcMatterDto? _selectedMatter;
    public KcMatterDto? SelectedMatter
    {
        get => _selectedMatter;
        set
        {
            if (SetProperty(ref _selectedMatter, value))
                _ = SelectedMatterChanged(value).SafeFireAndForget(TaskErrorHandlerService);
        }
    }

    public DarkObservableCollection<TankTypeDto> TankTypes { get; set; } = new();
    public DarkObservableCollection<TankCodeDto> TankCodes { get; set; } = new();
    public DarkObservableCollection<KcMatterDto> FoundMatters { get; set; } = new();

    [ObservableProperty]
    private bool _isSearching;

    public KcLatkyViewModel(ZenrenexVersion version, LanguageCode lang, List<KcMatterDto> matters)
    {
        // IsBusy stays true until InitializeAsync finishes, so SearchForMattersAsync ignores the
        // tank type selected during loading.
        IsBusy = true;
        _logger = DI.GetLogger<KcLatkyViewModel>();
        _cryptor = CryptorService;
        _communicator = CommunicatorService;
        _version = version;
        _lang = lang;
        _ruleType = StaticConfig.Rule;
        _matters = matters;
    }

    protected override PellaToVersion[] GetSupportedVersions() => VersionsSupportedByFeature.MattersTransportableInTanks;

    public override async Task InitializeAsync()
    {
        await LoadUiLanguage();
        LoadTankTypes();
        await LoadTankCodes();
        IsBusy = false;
    }

    private Task LoadUiLanguage()
    {
        using PellatoContext db = DbHelper.GetContext();
        TankCarTitle = DbHelper.GetWord(db, "STankCar", "tanks-code-matter", _lang.ToString());
        return Task.CompletedTask;
    }

    [RelayCommand]
    private void CancelSearch()
    {
        _cancelSearchAction?.Invoke();
    }

    private async Task SelectedMatterChanged(KcMatterDto? matter)
    {
        // Clearing the selection sends no message.
        if (matter is null) return;
        await _communicator.SendMessage(new(BrowserLinkType.Latka, _version, _lang, matter.Un));
        _logger.LogDebug("Sending message {text} as a Latka", matter.Un);
    }

    private async Task SelectedTankCodeChanged(TankCodeDto? newTankCode)
    {
        await SearchForMattersAsync(newTankCode, SelectedTankType);
    }

    private async Task SelectedTankTypeChanged(TankTypeDto? newTankType)
    {
        await SearchForMattersAsync(SelectedTankCode, newTankType);
    }

    private async Task SearchForMattersAsync(TankCodeDto? tankCode, TankTypeDto? tankType)
    {
        // A selection change made while initialization or another search is running is dropped,
        // not queued.
        if (IsBusy)
            return;

        if (tankCode is null || tankType is null)
            return;

        IsBusy = true;
        IsSearching = true;

        var tokenSource = new CancellationTokenSource();
        _cancelSearchAction = () => tokenSource.Cancel();

        try
        {
            await FindMattersForTankCodeAsync(tankCode, tankType, tokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("Search has been cancelled by the user");
        }
        finally
        {
            _cancelSearchAction = null;

            IsBusy = false;
            IsSearching = false;
        }
    }

    private void LoadTankTypes()
    {
        TankTypes.Clear();
        // AllowedTankTypes holds the P14 values each entry accepts. For example, FL keeps matters
        // whose P14 is "AT" or "FL".
        TankTypes.Add(new TankTypeDto { DisplayName = "AT", AllowedTankTypes = new List<string> { "AT" } });
        TankTypes.Add(new TankTypeDto { DisplayName = "FL", AllowedTankTypes = new List<string> { "AT", "FL" } });
        // OX is offered only when the version number is 2015 or lower.
        if (_version.Num <= 2015)
        {
            TankTypes.Add(new TankTypeDto { DisplayName = "OX", AllowedTankTypes = new List<string> { "AT", "OX" } });
        }

        // This raises SelectedTankTypeChanged, but no search happens because IsBusy is still true
        // and no tank code is selected yet.
        SelectedTankType = TankTypes.FirstOrDefault();
    }



    private async Task LoadTankCodes()
    {
        // The query and the per-code tooltip lookups share one context on a pool thread. The
        // collection is filled only after the await.
        List<TankCodeDto> tankCodes = await Task.Run(() =>
        {
            using PellatoContext db = DbHelper.GetContext();
            var query = db.P12.Where(a => a.Version == _version.Code);
            List<TankCodeDto> tankCodesTask = query.Select(a => new TankCodeDto
            {
                Id = a.Id,
                Code = a.Kod,
            }).AsNoTracking().ToList();
            foreach (var item in tankCodesTask)
            {
                item.Tooltip = Logic.Helpers.TankCodes.GetTankCodeTip(db, item.Code, _lang, Environment.NewLine);
            }
            return tankCodesTask;
        });

        TankCodes.Clear();

        foreach (var item in tankCodes)
        {
            TankCodes.Add(item);
        }
    }

    private async Task FindMattersForTankCodeAsync(TankCodeDto tankCode, TankTypeDto tankType, CancellationToken token)
    {
        // FoundMatters is cleared before the background work starts, and FindMattersForTankCode
        // then adds to it from a pool thread.
        FoundMatters.Clear();

        await Task.Run(() =>
        {
            FindMattersForTankCode(tankCode, tankType, token);
        });
    }

    private void FindMattersForTankCode(TankCodeDto tankCode, TankTypeDto tankType, CancellationToken token)
    {
        PellatoContext db = DbHelper.GetContext();

        // Keeps only matters with a non-blank P14 that appears in the selected type's list.
        var search = _matters.Where(a => !string.IsNullOrWhiteSpace(a.P14) && tankType.AllowedTankTypes.Contains(a.P14));
        // Under ZENRENEX, the filtered set is ordered by Un, then Nr. Under other rules, all of
        // _matters is ordered, so the P14 filter has no effect.
        var searchOrdered = _ruleType.Type == RuleNum.ZENRENEX
            ? search.OrderBy(a => a.Un).ThenBy(a => a.Nr)
            : _matters.OrderBy(a => a.Un).ThenBy(a => a.Nr);

        foreach (var item in searchOrdered)
        {
            // Checked before each matter. The resulting OperationCanceledException is caught by
            // SearchForMattersAsync, and matters already added stay in FoundMatters.
            if (token.IsCancellationRequested)
                token.ThrowIfCancellationRequested();

            if (IsMatterAllowedInTank(db, item, tankCode))
            {
                // The Decrypted flag makes sure a name is decrypted only once, even across later
                // searches.
                if (!item.Name.Decrypted)
                    item.Name.Decrypt(_cryptor);

                FoundMatters.Add(item);
            }
        }
    }

    private bool IsMatterAllowedInTank(PellatoContext db, KcMatterDto? matter, TankCodeDto tankCode)
    {
        bool tankCodeFound = false;
        var p12Split = Splitter.GetP12Items(matter?.P12);
        var p12exists = p12Split.Length > 0;

        // Compares each P12 entry with the database code rows of the selected tank code id.
        bool tankCodeMatch = DoesAnyTankCodeMatch(db, p12Split, tankCode.Id);

        if (p12exists)
        {
            // If P12 contains "(+)", the database match is discarded and only the text match below
            // can admit the matter.
            tankCodeFound = Common.Contains(matter!.P12, "(+)", false);
        }

        if (tankCodeFound)
        {
            tankCodeMatch = false;
        }

        // Under ZENRENEX, a matter with no P12 entries is rejected outright. The result needs
        // canProceed plus either match. For example, entries "X(+)" with selected code "X": the
        // database match is dropped, but the text match holds, so the matter is allowed.
        bool canProceed = p12exists || _ruleType.Type != RuleNum.ZENRENEX;
        // This is a substring test on the raw entries, so an entry that merely contains the
        // selected code counts as a match.
        bool tankCodesMatch = p12Split.Any(a => a.Contains(tankCode.Code));

        return canProceed && (tankCodesMatch || tankCodeMatch);
    }

    private bool DoesAnyTankCodeMatch(PellatoContext db, string[] p12Split, long tankCodeId)
    {
        // Stops at the first entry that matches, issuing one database query per entry tested.
        foreach (var tankCode in p12Split)
        {
            if (DoesTankCodeMatch(db, tankCode, tankCodeId))
                return true;
        }
        return false;
    }

    private bool DoesTankCodeMatch(PellatoContext db, string tankCode, long tankCodeId)
    {
        // Strips the "(+)" and "(M)" markers so that "X(M)" compares equal to a stored Kod of "X".
        string cleanedCode = tankCode.Replace("(+)", "").Replace("(M)", "");
        return db.KodovaniCisterenKody.Any(a => a.KcId == tankCodeId && a.Kod == cleanedCode);
    }
}
