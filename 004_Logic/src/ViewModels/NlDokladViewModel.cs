/*
 * Drives the screen for one transport document (an Nl entity). It loads captions in the current
 * language and the full address list, fills the form properties from the entity, saves edits, and
 * sends item, address, entry and report work to other pages through NavigatorService.
 * InitializeAsync fixes the order: captions, then addresses, then either a new entity that is
 * saved at once or the existing entity's fields and items. Form values stay in the generated
 * observable properties and reach _doklad only through UpdateDokladData during Save. Each database
 * step opens and disposes its own DbHelper context.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Reports;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Logic.Localization;
using Microsoft.Extensions.Logging;

namespace Logic.ViewModels;

public partial class NlDokladViewModel : BaseViewModel
{
    /// <summary>
    /// Used only by ZapisyAsync, to record a missing selection.
    /// </summary>
    private readonly ILogger<NlDokladViewModel> _logger;

    /// <summary>
    /// Document rows shown in the list. LoadItemsAsync fills it, and the add, edit and remove
    /// commands then update it directly without reloading from the database.
    /// </summary>
    public DarkObservableCollection<NlItemsWithMatterDto> Items { get; set; } = new();
    /// <summary>
    /// Every stored address, not just those of this document. All six address slots are chosen from
    /// this list, and LoadDataFromDoklad resolves stored ids against it.
    /// </summary>
    public DarkObservableCollection<NlAdresy> Addresses { get; set; } = new();

    /// <summary>
    /// Invoked by Save after the entity is written, on Save's background task and before the page
    /// is popped.
    /// </summary>
    private readonly Action _finishedCallback;

    /// <summary>
    /// True until the first SaveDoklad call; it decides between Add and Update on the context.
    /// </summary>
    private bool _isNewDoklad = true;
    /// <summary>
    /// The one-argument constructor leaves this unset until InitializeAsync creates a new Nl, so
    /// commands that read it need initialization to have run.
    /// </summary>
    private Nl _doklad = null!;
    /// <summary>
    /// Alert text in the current language, set by LoadUiLanguage and shown by Save when the number
    /// is blank.
    /// </summary>
    private string _fillTheNumberMessage = "";
    /// <summary>
    /// Resolved only by the constructor for an existing document; LoadItemsAsync, its only user,
    /// runs only on that path.
    /// </summary>
    private readonly IMatterSearcher _matterSearcher = null!;

    /// <summary>
    /// Each address slot holds an entry from Addresses; UpdateDokladData writes its Id, or null, to
    /// the matching foreign-key column.
    /// </summary>
    [ObservableProperty]
    private NlAdresy? _loadingPlace;

    [ObservableProperty]
    private NlAdresy? _recipient;

    [ObservableProperty]
    private NlAdresy? _sender;

    [ObservableProperty]
    private NlAdresy? _transporter1;

    [ObservableProperty]
    private NlAdresy? _transporter2;

    [ObservableProperty]
    private NlAdresy? _unloadingPlace;

    /// <summary>
    /// Row chosen in the list; ZapisyAsync needs it to be set.
    /// </summary>
    [ObservableProperty]
    private NlItemsWithMatterDto? _selectedItem;

    /// <summary>
    /// Weights and plates for the vehicles of carrier 1 (T1) and carrier 2 (T2). The suffixes C, T
    /// and Pt map to the entity's Tv, N and P columns; for example, T1weightC maps to D1HmotnostV.
    /// </summary>
    [ObservableProperty]
    private decimal? _t1weightC;

    [ObservableProperty]
    private decimal? _t1weightPt;

    [ObservableProperty]
    private decimal? _t1weightT;

    [ObservableProperty]
    private decimal? _t2weightC;

    [ObservableProperty]
    private decimal? _t2weightPt;

    [ObservableProperty]
    private decimal? _t2weightT;

    /// <summary>
    /// Document number; Save refuses to continue while it is null, empty or whitespace.
    /// </summary>
    [ObservableProperty]
    private string? _cisloDokladu;

    [ObservableProperty]
    private string? _t1licplateC;

    [ObservableProperty]
    private string? _t1licplatePt;

    [ObservableProperty]
    private string? _t1licplateT;

    [ObservableProperty]
    private string? _t2licplateC;

    [ObservableProperty]
    private string? _t2licplatePt;

    [ObservableProperty]
    private string? _t2licplateT;

    /// <summary>
    /// These caption properties are filled once by LoadUiLanguage from the database word lookup;
    /// nothing else writes them.
    /// </summary>
    [ObservableProperty]
    private string? _carTitle;

    [ObservableProperty]
    private string? _caseClassTitle;

    [ObservableProperty]
    private string? _caseTitle;

    [ObservableProperty]
    private string? _classCodeTitle;

    [ObservableProperty]
    private string? _classTitle;

    [ObservableProperty]
    private string? _commonLoadTitle;

    [ObservableProperty]
    private string? _countTitle;

    [ObservableProperty]
    private string? _entriesTitle;

    [ObservableProperty]
    private string? _firmNameTitle;

    [ObservableProperty]
    private string? _itemTitle;

    [ObservableProperty]
    private string? _licplateTitle;

    [ObservableProperty]
    private string? _loadingPlaceTitle;

    [ObservableProperty]
    private string? _nameTitle;

    [ObservableProperty]
    private string? _numberTitle;

    [ObservableProperty]
    private string? _poleTrailerTitle;

    [ObservableProperty]
    private string? _recipientTitle;

    [ObservableProperty]
    private string? _senderTitle;

    [ObservableProperty]
    private string? _trailerTitle;

    [ObservableProperty]
    private string? _transporter1Title;

    [ObservableProperty]
    private string? _transporter2Title;

    [ObservableProperty]
    private string? _underLimitTitle;

    [ObservableProperty]
    private string? _unloadingPlaceTitle;

    [ObservableProperty]
    private string? _weightTitle;

    #region constructor

    /// <summary>
    /// Used for a new document: _doklad and _matterSearcher stay unset here, and InitializeAsync
    /// later supplies only _doklad.
    /// </summary>
    public NlDokladViewModel(Action finishedCallback)
    {
        _logger = DI.GetLogger<NlDokladViewModel>();
        _finishedCallback = finishedCallback;
    }

    /// <summary>
    /// Used for an existing document: the given entity is edited in place, and the matter searcher
    /// is resolved so item rows can be paired with their matter.
    /// </summary>
    public NlDokladViewModel(Action finishedCallback, Nl doklad) : this(finishedCallback)
    {
        _isNewDoklad = false;
        _doklad = doklad;
        _matterSearcher = DI.Resolve<IMatterSearcher>();
    }

    #endregion

    /// <summary>
    /// This feature is offered only for the ZENRENEX versions listed for the transport document.
    /// </summary>
    protected override PellaToVersion[] GetSupportedVersions() => VersionsSupportedByFeature.TransportDocument;

    /// <summary>
    /// Addresses must load before LoadDataFromDoklad, because it looks up the stored address ids in
    /// Addresses; items load last.
    /// </summary>
    public override async Task InitializeAsync()
    {
        await LoadUiLanguage();
        await LoadAddressesAsync();

        //yeah, little bit messed up, but now the init looks the same as in other viewmodels
        if (_isNewDoklad)
        {
            _doklad = new Nl();
            // Saving the empty entity right away lets the database assign its Id. AddItemAsync and
            // EditItemAsync pass that Id as the parent id, and the export file names include it.
            SaveDoklad();
        }
        else
        {
            await LoadDataFromDoklad(_doklad);
            await LoadItemsAsync();
        }
    }

    [RelayCommand]
    public async Task Save()
    {
        // A blank number stops the save before anything is written; the alert appears and the page
        // stays open.
        if (string.IsNullOrWhiteSpace(CisloDokladu))
        {
            await AlertsService.DisplayAlert(Title, _fillTheNumberMessage, Gen.common_ok);
            return;
        }

        IsBusy = true;

        // Copying the form into the entity, writing it and notifying the caller all run on a
        // background task; PopAsync runs only after they finish.
        await Task.Run(() =>
        {
            UpdateDokladData();
            
            SaveDoklad();
            _finishedCallback?.Invoke();
        });

        await NavigatorService.PopAsync<NlDokladViewModel>(this);

        IsBusy = false;
    }

    private void SaveDoklad()
    {
        // Each save uses a fresh context, so the entity is not tracked between calls; for existing
        // rows, Update marks every mapped column as modified.
        using var contex = DbHelper.GetContext();

        if (_isNewDoklad)
        {
            contex.Add(_doklad);
            // The flag flips after Add, so later saves of the same instance use Update. For
            // example, the save in InitializeAsync is followed by an Update when the user saves.
            _isNewDoklad = false;
        }
        else 
            contex.Update(_doklad);

        contex.SaveChanges();
    }

    [RelayCommand]
    private async Task AddItemAsync()
    {
        IsBusy = true;
        // The document's long Id is narrowed through Common.LongToIntSafely for the item page.
        var parentId = Common.LongToIntSafely(_doklad.Id);

        // The new row is appended locally through the callback instead of reloading Items.
        await NavigatorService.PushNlDokladAddItemAsync((newItem) =>
        {
            Items.Add(newItem);
        }, parentId);

        IsBusy = false;
    }

    [RelayCommand]
    private async Task EditItemAsync(NlItemsWithMatterDto item)
    {
        IsBusy = true;
        var parentId = Common.LongToIntSafely(_doklad.Id);

        // The edit page gets the row's Id and hands the edited row back to ReplaceItemWithNewer.
        await NavigatorService.PushNlDokladAddItemAsync(ReplaceItemWithNewer, parentId, item.NlItems.Id);
        
        IsBusy = false;
    }

    [RelayCommand]
    private async Task CreateAddress()
    {
        await NavigatorService.PushNlAdresaAsync((newItem) =>
        {
            Addresses.Add(newItem);
        });
    }

    /// <summary>
    /// Matches on NlItems.Id, removes the old row and appends the new one, so an edited row moves
    /// to the end of the list; with no match, the row is simply appended.
    /// </summary>
    private void ReplaceItemWithNewer(NlItemsWithMatterDto newItem)
    {
        var itemToReplace = Items.FirstOrDefault(a => a.NlItems.Id == newItem.NlItems.Id);

        if (itemToReplace != null)
        {
            Items.Remove(itemToReplace);
        }

        Items.Add(newItem);
    }

    private async Task LoadItemsAsync()
    {
        await Task.Run(() =>
        {
            // Clearing before the query keeps a reload from duplicating rows.
            Items.Clear();
            using var context = DbHelper.GetContext();

            var itemsWithMatter = context.NlItems.Where(a => a.NlId == _doklad.Id).Select(a => new NlItemsWithMatterDto() { NlItems = a }).ToList();

            foreach (var item in itemsWithMatter)
            {
                // Pairs each row with its matter by LatkaId from the searcher's in-memory data;
                // when the id is not found, Matter stays null.
                var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.NlItems.LatkaId);
                item.Matter = matter;
            }

            Items.AddRange(itemsWithMatter, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        });
    }
    
    /// <summary>
    /// Copies the form into the entity without saving; an empty address slot clears its foreign
    /// key. For example, T2licplatePt goes to D2SpzP and T2weightC goes to D2HmotnostV.
    /// </summary>
    private void UpdateDokladData()
    {
        if (_doklad is null) return;
        
        _doklad.Cislo = CisloDokladu;
        _doklad.OdesilatelId = Sender?.Id;
        _doklad.PrijemceId = Recipient?.Id;
        _doklad.NakladkaId = LoadingPlace?.Id;
        _doklad.VykladkaId = UnloadingPlace?.Id;
        _doklad.Dopravce1Id = Transporter1?.Id;
        _doklad.Dopravce2Id = Transporter2?.Id;
        _doklad.D1SpzTv = T1licplateC;
        _doklad.D1SpzN = T1licplateT;
        _doklad.D1SpzP = T1licplatePt;
        _doklad.D1HmotnostV = T1weightC;
        _doklad.D1HmotnostN = T1weightT;
        _doklad.D1HmotnostP = T1weightPt;
        _doklad.D2SpzTv = T2licplateC;
        _doklad.D2SpzN = T2licplateT;
        _doklad.D2SpzP = T2licplatePt;
        _doklad.D2HmotnostV = T2weightC;
        _doklad.D2HmotnostN = T2weightT;
        _doklad.D2HmotnostP = T2weightPt;
    }

    private async Task LoadDataFromDoklad(Nl doklad)
    {
        if (doklad is null) return;

        this.CisloDokladu = doklad.Cislo;

        await Task.Run(() =>
        {
            // Each lookup runs only when the stored id is set, so a null id leaves the slot
            // unchanged; an id missing from Addresses sets the slot to null.
            if (doklad.OdesilatelId is not null) 
                Sender = Addresses.FirstOrDefault(a => a.Id == doklad.OdesilatelId);
            
            if (doklad.PrijemceId is not null)
                Recipient = Addresses.FirstOrDefault(a => a.Id == doklad.PrijemceId);
            
            if (doklad.NakladkaId is not null)
                LoadingPlace = Addresses.FirstOrDefault(a => a.Id == doklad.NakladkaId);
            
            if (doklad.VykladkaId is not null)
                UnloadingPlace = Addresses.FirstOrDefault(a => a.Id == doklad.VykladkaId);
            
            if (doklad.Dopravce1Id is not null)
                Transporter1 = Addresses.FirstOrDefault(a => a.Id == doklad.Dopravce1Id);
            
            if (doklad.Dopravce2Id is not null)
                Transporter2 = Addresses.FirstOrDefault(a => a.Id == doklad.Dopravce2Id);
            
        });
        
        // These lines read _doklad rather than the parameter; in the call from InitializeAsync
        // both refer to the same entity.
        T1licplateC = _doklad.D1SpzTv;
        T1licplateT = _doklad.D1SpzN;
        T1licplatePt = _doklad.D1SpzP;
        T1weightC = _doklad.D1HmotnostV;
        T1weightT = _doklad.D1HmotnostN;
        T1weightPt = _doklad.D1HmotnostP;
        T2licplateC = _doklad.D2SpzTv;
        T2licplateT = _doklad.D2SpzN;
        T2licplatePt = _doklad.D2SpzP;
        T2weightC = _doklad.D2HmotnostV;
        T2weightT = _doklad.D2HmotnostN;
        T2weightPt = _doklad.D2HmotnostP;
    }

    private async Task LoadAddressesAsync()
    {
        await Task.Run(() =>
        {
            // Replaces the list with every NlAdresy row, unfiltered.
            Addresses.Clear();
            using var context = DbHelper.GetContext();

            var addresses = context.NlAdresy.ToList();
            Addresses.AddRange(addresses, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        });
    }

    [RelayCommand]
    private async Task RemoveItemAsync(NlItemsWithMatterDto item)
    {
        // Nothing is deleted unless the user confirms.
        var response = await AlertsService.DisplayAlert(Gen.common_delete, Gen.common_DoYouWantToDeleteThisItem, Gen.common_yes, Gen.common_no);

        if (!response) return;
        
        // The row is deleted through a new context, and it leaves Items only after SaveChanges
        // returns, so if the delete throws the list keeps the row.
        using var context = DbHelper.GetContext();
        context.NlItems.Remove(item.NlItems);
        context.SaveChanges();
        Items.Remove(item);
    }

    [RelayCommand]
    private async Task PodlimitAsync()
    {
        // A deferred LINQ projection over Items, so it reflects the collection at the moment it is
        // enumerated.
        var data = Items.Select(a => a.NlItems);
        await NavigatorService.PushPodlimitAsync(CurrentLanguage, data);
    }

    [RelayCommand]
    private async Task SpolNaklAsync()
    {
        // Rows whose matter was not found contribute a null Matter to this sequence.
        var data = Items.Select(a => a.Matter);
        var lang = CurrentLanguage;
        string title;
        using (var context = DbHelper.GetContext())
        {
            // The title is looked up under the spol-nakl page key, not the way-bill-new key used
            // for this screen's captions.
            title = DbHelper.GetWord(context, "STitle", "spol-nakl", lang.ToString());
        }
        // Builds HTML from the items' matter, the current version, the language and the configured
        // rule, then shows it under the looked-up title.
        var html = await HtmlTemplateCreator.CreateSpolNakl(data, CurrentZenrenexVersion, lang, StaticConfig.Rule);
        await NavigatorService.PushBasicHtmlViewAsync(html, title, false);
    }

    [RelayCommand]
    private async Task ZapisyAsync()
    {
        // With no selected row, the command only logs an error and the user sees nothing.
        if (SelectedItem is null) { _logger.LogError("SelectedItem is null"); return; }
        await NavigatorService.PushNlDokladAddEntryAsync(SelectedItem.NlItems);
    }

    private async Task LoadUiLanguage()
    {
        await Task.Run(() =>
        {
            var lang = CurrentLanguage.ToString();

            using var context = DbHelper.GetContext();

            // All captions share this page key and one context; only the word key differs per
            // caption.
            const string page = "way-bill-new";
            Title = DbHelper.GetWord(context, "STitle", page, lang);
            NumberTitle = DbHelper.GetWord(context, "SWayBillNr", page, lang);
            SenderTitle = DbHelper.GetWord(context, "SSender", page, lang);
            RecipientTitle = DbHelper.GetWord(context, "SRecipient", page, lang);
            LoadingPlaceTitle = DbHelper.GetWord(context, "SLoadingPlace", page, lang);
            UnloadingPlaceTitle = DbHelper.GetWord(context, "SUnloadingPlace", page, lang);
            // Not a caption: this text is kept for the blank-number alert in Save.
            _fillTheNumberMessage = DbHelper.GetWord(context, "SAddMessage", page, lang);
            ItemTitle = DbHelper.GetWord(context, "SItem", page, lang);
            NameTitle = DbHelper.GetWord(context, "SName", page, lang);
            ClassTitle = DbHelper.GetWord(context, "SClass", page, lang);
            ClassCodeTitle = DbHelper.GetWord(context, "SClassCode", page, lang);
            CaseClassTitle = DbHelper.GetWord(context, "SCaseClass", page, lang);
            CaseTitle = DbHelper.GetWord(context, "SCase", page, lang);
            CountTitle = DbHelper.GetWord(context, "SCount", page, lang);
            Transporter1Title = DbHelper.GetWord(context, "STransporter1", page, lang);
            Transporter2Title = DbHelper.GetWord(context, "STransporter2", page, lang);
            CarTitle = DbHelper.GetWord(context, "SCar", page, lang);
            TrailerTitle = DbHelper.GetWord(context, "STrailer", page, lang);
            PoleTrailerTitle = DbHelper.GetWord(context, "SPoleTrailer", page, lang);
            FirmNameTitle = DbHelper.GetWord(context, "SFirmName", page, lang);
            LicplateTitle = DbHelper.GetWord(context, "SLicplate", page, lang);
            WeightTitle = DbHelper.GetWord(context, "SWeight", page, lang);
            CommonLoadTitle = DbHelper.GetWord(context, "SComLoad", page, lang);
            UnderLimitTitle = DbHelper.GetWord(context, "SUnderLimit", page, lang);
            EntriesTitle = DbHelper.GetWord(context, "SZapisy", page, lang);
        });
    }

    /// <summary>
    /// Every print and export command builds a new report from _doklad and Items. Form edits not
    /// yet saved are absent, because only UpdateDokladData copies them into _doklad.
    /// </summary>
    [RelayCommand]
    public async Task PrintAsync()
    {
        IsBusy = true;

        await ReportUtils.PrintAsync(CreateReport());

        IsBusy = false;
    }

    [RelayCommand]
    public async Task PrintPreviewAsync()
    {
        IsBusy = true;

        await ReportUtils.PrintPreviewAsync(CreateReport());

        IsBusy = false;
    }

    [RelayCommand]
    public async Task ExportPdfAsync()
    {
        IsBusy = true;

        // The file name is the localized document title, a space and the entity Id; for example,
        // Id 42 gives the title text followed by " 42".
        await ReportUtils.GetPathAndExportToPdfAsync(CreateReport(), $"{Gen.nlDoklady_transportDocument} {_doklad.Id}");

        IsBusy = false;
    }

    [RelayCommand]
    public async Task ExportDocxAsync()
    {
        IsBusy = true;

        await ReportUtils.GetPathAndExportToDocxAsync(CreateReport(), $"{Gen.nlDoklady_transportDocument} {_doklad.Id}");

        IsBusy = false;
    }

    /// <summary>
    /// The CMR commands mirror the four above but use ReportCmr, which receives no language.
    /// </summary>
    [RelayCommand]
    public async Task CmrPrintAsync()
    {
        IsBusy = true;

        await ReportUtils.PrintAsync(CreateReportCmr());

        IsBusy = false;
    }

    [RelayCommand]
    public async Task CmrPrintPreviewAsync()
    {
        IsBusy = true;

        await ReportUtils.PrintPreviewAsync(CreateReportCmr());

        IsBusy = false;
    }

    [RelayCommand]
    public async Task CmrExportPdfAsync()
    {
        IsBusy = true;

        await ReportUtils.GetPathAndExportToPdfAsync(CreateReportCmr(), $"{Gen.nlDoklady_transportDocument} {_doklad.Id}");

        IsBusy = false;
    }

    [RelayCommand]
    public async Task CmrExportDocxAsync()
    {
        IsBusy = true;

        await ReportUtils.GetPathAndExportToDocxAsync(CreateReportCmr(), $"{Gen.nlDoklady_transportDocument} {_doklad.Id}");

        IsBusy = false;
    }

    private ReportNakladniList CreateReport()
    {
        // Only this report receives the current language.
        return new ReportNakladniList(_doklad, Items, CurrentLanguage);
    }
    
    private ReportCmr CreateReportCmr()
    {
        return new ReportCmr(_doklad, Items);
    }
}
