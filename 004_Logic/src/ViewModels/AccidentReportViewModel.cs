/*
 * Drives the screen for creating or editing one Zon record and the list of ZonItems attached to
 * it. The constructor that is used decides whether the record is new or edited. InitializeAsync
 * then either sets default dates or copies the Zon's fields into the observable properties and
 * loads its items, and finally records a snapshot string of every value. SaveAsync copies the
 * properties back into the Zon, adds or updates it, replaces its items, runs the callback and
 * closes the page. BeforeExitAsync compares a fresh snapshot with the stored one, and the print
 * and export commands render a new Zon filled from the current, possibly unsaved, values.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using Logic.Config;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Localization;
using Logic.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Logic.ViewModels;

public partial class AccidentReportViewModel : BaseViewModel
{
    /// <summary>
    /// Snapshot string from GenerateValueHash, taken after initialization and after each save;
    /// BeforeExitAsync compares against it to detect unsaved edits.
    /// </summary>
    private string _hash;

    /// <summary>
    /// DatumDate supplies only the date part and DatumTime only the time of day;
    /// UpdateAccidentReportData merges them into Zon.Datum.
    /// </summary>
    [ObservableProperty] private DateTime _datumDate;
    [ObservableProperty] private DateTime _datumTime;
    [ObservableProperty] private bool _closure;
    [ObservableProperty] private bool _dead;
    [ObservableProperty] private bool _evacuation;
    [ObservableProperty] private bool _hurt;
    /// <summary>
    /// Mistopis1 to Mistopis4 map, in order, to characters 0 to 3 of Zon.Mistopis, each stored as
    /// '1' or '0'.
    /// </summary>
    [ObservableProperty] private bool _mistopis1;
    [ObservableProperty] private bool _mistopis2;
    [ObservableProperty] private bool _mistopis3;
    [ObservableProperty] private bool _mistopis4;
    /// <summary>
    /// PopisUdalosti1 to PopisUdalosti7 map to characters 0 to 6 of Zon.Popis.
    /// </summary>
    [ObservableProperty] private bool _popisUdalosti1;
    [ObservableProperty] private bool _popisUdalosti2;
    [ObservableProperty] private bool _popisUdalosti3;
    [ObservableProperty] private bool _popisUdalosti4;
    [ObservableProperty] private bool _popisUdalosti5;
    [ObservableProperty] private bool _popisUdalosti6;
    [ObservableProperty] private bool _popisUdalosti7;
    /// <summary>
    /// ZvlPodm1 to ZvlPodm6 map to characters 0 to 5 of Zon.Pocasi.
    /// </summary>
    [ObservableProperty] private bool _zvlPodm1;
    [ObservableProperty] private bool _zvlPodm2;
    [ObservableProperty] private bool _zvlPodm3;
    [ObservableProperty] private bool _zvlPodm4;
    [ObservableProperty] private bool _zvlPodm5;
    [ObservableProperty] private bool _zvlPodm6;
    /// <summary>
    /// Nullable, but loading fills it with GetValueOrDefault, so a stored null comes back as false.
    /// </summary>
    [ObservableProperty] private bool? _officeInvolved;
    [ObservableProperty] private int? _railKm;
    [ObservableProperty] private short? _deadCount;
    [ObservableProperty] private short? _hurtCount;
    [ObservableProperty] private short? _temp;
    [ObservableProperty] private string _damage;
    /// <summary>
    /// On save, "Z" stores RailReg into Zon.Reg and any other value stores RoadReg.
    /// </summary>
    [ObservableProperty] private string _kind;
    [ObservableProperty] private string _leak;
    [ObservableProperty] private string _popisUdalostiText;
    [ObservableProperty] private string _pricina;
    [ObservableProperty] private string _pricinaText;
    [ObservableProperty] private string _railNumber;
    [ObservableProperty] private string _railPlaceCountry;
    [ObservableProperty] private string _railReg;
    [ObservableProperty] private string _railTrans;
    [ObservableProperty] private string _roadPlaceCountry;
    [ObservableProperty] private string _roadReg;
    [ObservableProperty] private string _roadTrans;
    [ObservableProperty] private string _transAddress;
    [ObservableProperty] private string _transContact;
    [ObservableProperty] private string _transPhone;
    [ObservableProperty] private string _transName;

    /// <summary>
    /// In-memory item list; add and remove change only this collection until SaveItems writes it.
    /// </summary>
    public DarkObservableCollection<ZonItemsWithMatterDto> Items { get; set; } = new();

    /// <summary>
    /// Entity being edited; for a new report InitializeAsync replaces it with an empty Zon, and its
    /// Id links the saved items.
    /// </summary>
    private Zon _zon;
    private readonly Action _finishedCallback;
    private readonly IMatterSearcher _matterSearcher;
    /// <summary>
    /// True until the first successful save; it selects Add or Update in SaveAsync.
    /// </summary>
    private bool _isNewAccidentReport = true;

    /// <summary>
    /// Both public constructors chain here so the matter searcher is always resolved.
    /// </summary>
    private AccidentReportViewModel()
    {
        _matterSearcher = DI.Resolve<IMatterSearcher>();
    }

    public AccidentReportViewModel(Action finishedCallback) : this()
    {
        _finishedCallback = finishedCallback;
    }

    /// <summary>
    /// Edit mode: keeps the passed Zon and clears the new-report flag so InitializeAsync loads its
    /// data.
    /// </summary>
    public AccidentReportViewModel(Action finishedCallback, Zon zon) : this()
    {
        _finishedCallback = finishedCallback;
        _isNewAccidentReport = false;
        _zon = zon;
    }

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.AccidentReport;
    }

    /// <summary>
    /// The snapshot is taken last so that it matches the loaded or default values, and leaving
    /// without edits raises no prompt.
    /// </summary>
    public override async Task InitializeAsync()
    {
        LoadUiLanguage();

        if (_isNewAccidentReport)
        {
            _zon = new();
            LoadDefaultValues();
        }
        else
        {
            await LoadDataFromAccidentReport(_zon);
            await LoadItemsAsync();
        }

        _hash = await GenerateValueHash();
    }

    public override bool UseBeforeExit()
    {
        return true;
    }

    public override async Task<bool> BeforeExitAsync()
    {
        // Unchanged values return false without showing any alert.
        if (await GenerateValueHash() == _hash)
        {
            return false;
        }

        var dis = await AlertsService.DisplayAlert(Gen.common_sureToLeave, Gen.common_unsavedWorkWillBeLost, Gen.common_leave, Gen.common_keepWorking);
        // Returns true only when the alert returns false.
        return dis == false;
    }

    private void LoadDefaultValues()
    {
        DatumDate = DateTime.Now;
        DatumTime = DateTime.Now;
    }

    /// <summary>
    /// Items is cleared before the reload, so repeated calls do not duplicate entries.
    /// </summary>
    private async Task LoadItemsAsync()
    {
        await Task.Run(() =>
        {
            Items.Clear();
            var loadedItems = GetItemsForZonAsync(_zon, _matterSearcher);
            Items.AddRange(loadedItems);
        });
    }

    /// <summary>
    /// Runs synchronously in a new context: reads the Zon's item rows into DTOs, then attaches each
    /// matter by matching LatkaId against the searcher's in-memory SourceData; Matter stays null
    /// when no entry matches.
    /// </summary>
    public static List<ZonItemsWithMatterDto> GetItemsForZonAsync(Zon zon, IMatterSearcher matterSearcher)
    {
        using var context = DbHelper.GetContext();

        var resultItems = context.ZonItems
            .Where(a => a.ZonId == zon.Id)
            .Select(a => new ZonItemsWithMatterDto { ZonItems = a }).ToList();

        foreach (var item in resultItems)
        {
            var matter = matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.ZonItems.LatkaId);
            item.Matter = matter;
        }

        return resultItems;
    }

    /// <summary>
    /// Saving sets IsBusy, persists on a background task, refreshes the snapshot so the exit check
    /// sees no changes, then pops the page.
    /// </summary>
    [RelayCommand]
    public async Task SaveAsync()
    {
        IsBusy = true;

        await Task.Run(() =>
        {
            UpdateAccidentReportData(_zon);

            using (var context = DbHelper.GetContext())
            {
                if (_isNewAccidentReport)
                {
                    context.Add(_zon);
                    _isNewAccidentReport = false;
                }
                else
                {
                    context.Update(_zon);
                }

                // Saving the Zon before SaveItems lets _zon.Id be set before item rows reference
                // it.
                context.SaveChanges();
            }

            SaveItems();
            // The callback runs inside the background task, after the items are written.
            _finishedCallback?.Invoke();
        });

        _hash = await GenerateValueHash();

        await NavigatorService.PopAsync(this);
        IsBusy = false;
    }

    /// <summary>
    /// Replaces all rows: deletes the Zon's existing items and re-adds every entry in Items in a
    /// single SaveChanges, so an empty list removes them all.
    /// </summary>
    private void SaveItems()
    {
        using var context = DbHelper.GetContext();

        var items = context.ZonItems.Where(a => a.ZonId == _zon.Id);
        context.RemoveRange(items);

        foreach (var item in Items)
        {
            item.ZonItems.ZonId = _zon.Id;
            context.ZonItems.Add(item.ZonItems);
        }

        context.SaveChanges();
    }

    /// <summary>
    /// Writes the properties into the given Zon and returns quietly for null; dependent fields are
    /// stored only when their selector matches and are set to null otherwise.
    /// </summary>
    private void UpdateAccidentReportData(Zon zon)
    {
        if (zon == null)
        {
            return;
        }

        zon.Firma = TransName;
        zon.Adresa = TransAddress;
        zon.Kontakt = TransContact;
        zon.Tel = TransPhone;
        zon.Druh = Kind;
        zon.Reg = Kind == "Z" ? RailReg : RoadReg;
        zon.RMisto = RailTrans;
        // The country is kept only when RailTrans is "3"; the line number and kilometre only when
        // it is "4".
        zon.RMistoT = RailTrans == "3" ? RailPlaceCountry : null;
        zon.RTrat = RailTrans == "4" ? RailNumber : null;
        zon.RTratKm = RailTrans == "4" ? RailKm : null;
        zon.AMisto = RoadTrans;
        zon.AMistoT = RoadTrans == "3" ? RoadPlaceCountry : null;
        // Example: a DatumDate on some day with DatumTime at 14:30 yields that day at 14:30,
        // ignoring DatumDate's own time.
        DateTime pom = DatumDate.Date;
        zon.Datum = pom.Add(DatumTime.TimeOfDay);
        // Example: Mistopis flags true, false, false, true become "1001".
        zon.Mistopis = GenerateStringFromBooleans(new[] { Mistopis1, Mistopis2, Mistopis3, Mistopis4 });
        zon.Pocasi = GenerateStringFromBooleans(new[] { ZvlPodm1, ZvlPodm2, ZvlPodm3, ZvlPodm4, ZvlPodm5, ZvlPodm6 });
        zon.Teplota = Temp;
        zon.Popis = GenerateStringFromBooleans(new[] { PopisUdalosti1, PopisUdalosti2, PopisUdalosti3, PopisUdalosti4, PopisUdalosti5, PopisUdalosti6, PopisUdalosti7 });
        zon.PopisT = PopisUdalostiText;
        zon.Pricina = Pricina;
        zon.PricinaT = Pricina == "4" ? PricinaText : null;
        zon.Mrtvi = Dead;
        // The counts are stored only when their flag is set, so a count left over after unticking
        // is discarded.
        zon.MrtviP = Dead ? DeadCount : null;
        zon.Zraneni = Hurt;
        zon.ZraneniP = Hurt ? HurtCount : null;
        zon.Unik = Leak;
        zon.Skody = Damage;
        zon.Organy = OfficeInvolved;
        zon.OrganyAno = GenerateStringFromBooleans(new[] { Evacuation, Closure });
    }

    /// <summary>
    /// Works synchronously and returns a completed task; a null Zon leaves every property as it is.
    /// </summary>
    private Task LoadDataFromAccidentReport(Zon zon)
    {
        if (zon == null)
        {
            return Task.CompletedTask;
        }

        TransName = zon.Firma;
        TransAddress = zon.Adresa;
        TransContact = zon.Kontakt;
        TransPhone = zon.Tel;
        Kind = zon.Druh;

        // Only the registration field that matches the kind is filled, so the other stays at its
        // current value.
        if (zon.Druh == "Z")
        {
            RailReg = zon.Reg;
        }

        if (zon.Druh == "S")
        {
            RoadReg = zon.Reg;
        }

        RailTrans = zon.RMisto;
        RailPlaceCountry = zon.RMistoT;
        RailNumber = zon.RTrat;
        RailKm = zon.RTratKm;
        RoadTrans = zon.AMisto;
        RoadPlaceCountry = zon.AMistoT;
        // Both pickers take the same value and each uses its own part; a null Datum yields
        // DateTime's default.
        DatumDate = zon.Datum.GetValueOrDefault();
        DatumTime = zon.Datum.GetValueOrDefault();
        Mistopis1 = LoadBooleanFromString(zon.Mistopis, 0);
        Mistopis2 = LoadBooleanFromString(zon.Mistopis, 1);
        Mistopis3 = LoadBooleanFromString(zon.Mistopis, 2);
        Mistopis4 = LoadBooleanFromString(zon.Mistopis, 3);
        ZvlPodm1 = LoadBooleanFromString(zon.Pocasi, 0);
        ZvlPodm2 = LoadBooleanFromString(zon.Pocasi, 1);
        ZvlPodm3 = LoadBooleanFromString(zon.Pocasi, 2);
        ZvlPodm4 = LoadBooleanFromString(zon.Pocasi, 3);
        ZvlPodm5 = LoadBooleanFromString(zon.Pocasi, 4);
        ZvlPodm6 = LoadBooleanFromString(zon.Pocasi, 5);
        Temp = zon.Teplota;
        PopisUdalosti1 = LoadBooleanFromString(zon.Popis, 0);
        PopisUdalosti2 = LoadBooleanFromString(zon.Popis, 1);
        PopisUdalosti3 = LoadBooleanFromString(zon.Popis, 2);
        PopisUdalosti4 = LoadBooleanFromString(zon.Popis, 3);
        PopisUdalosti5 = LoadBooleanFromString(zon.Popis, 4);
        PopisUdalosti6 = LoadBooleanFromString(zon.Popis, 5);
        PopisUdalosti7 = LoadBooleanFromString(zon.Popis, 6);
        PopisUdalostiText = zon.PopisT;
        Pricina = zon.Pricina;
        PricinaText = zon.PricinaT;
        Dead = zon.Mrtvi.GetValueOrDefault();
        DeadCount = zon.MrtviP;
        Hurt = zon.Zraneni.GetValueOrDefault();
        HurtCount = zon.ZraneniP;
        Leak = zon.Unik;
        Damage = zon.Skody;
        OfficeInvolved = zon.Organy.GetValueOrDefault();
        Evacuation = LoadBooleanFromString(zon.OrganyAno, 0);
        Closure = LoadBooleanFromString(zon.OrganyAno, 1);

        return Task.CompletedTask;
    }

    private string GenerateStringFromBooleans(IEnumerable<bool> booleans)
    {
        // One character per flag, in input order, so positions line up with LoadBooleanFromString
        // indexes.
        return string.Join("", booleans.Select(a => a ? "1" : "0"));
    }

    private bool LoadBooleanFromString(string data, int pos)
    {
        // False for null or empty data, positions past the end, or any character other than '1';
        // for example "10" at position 3 gives false.
        return string.IsNullOrEmpty(data) == false && data.Length > pos && data[pos] == '1';
    }

    private void LoadUiLanguage()
    {
        Title = Gen.accidentReport_title;
    }

    [RelayCommand]
    private async Task AddItemAsync()
    {
        await NavigatorService.PushSearchViewAsync(AddMatterFromSearchAsync);
    }

    /// <summary>
    /// Callback handed to the search view; the new item has only LatkaId set and reaches the
    /// database only through SaveAsync.
    /// </summary>
    private Task AddMatterFromSearchAsync(DecryptableZenrenex matter)
    {
        var item = new ZonItemsWithMatterDto
        {
            Matter = matter,
            ZonItems = new ZonItems { LatkaId = matter.Id }
        };

        Items.Add(item);

        return Task.CompletedTask;
    }

    [RelayCommand]
    private void RemoveItem(ZonItemsWithMatterDto item)
    {
        Items.Remove(item);
    }

    /// <summary>
    /// Joins every property value with commas and appends one bracketed group per item with five of
    /// its fields; nulls become empty text, so a change to any listed value changes the string.
    /// </summary>
    private Task<string> GenerateValueHash()
    {
        var props = new object[]
        {
            TransName,
            TransAddress,
            TransContact,
            TransPhone,
            Kind,
            RailReg,
            RoadReg,
            RailTrans,
            RailPlaceCountry,
            RailNumber,
            RailKm,
            RoadTrans,
            RoadPlaceCountry,
            DatumDate,
            DatumTime,
            Mistopis1,
            Mistopis2,
            Mistopis3,
            Mistopis4,
            ZvlPodm1,
            ZvlPodm2,
            ZvlPodm3,
            ZvlPodm4,
            ZvlPodm5,
            ZvlPodm6,
            Temp,
            PopisUdalosti1,
            PopisUdalosti2,
            PopisUdalosti3,
            PopisUdalosti4,
            PopisUdalosti5,
            PopisUdalosti6,
            PopisUdalosti7,
            PopisUdalostiText,
            Pricina,
            PricinaText,
            Dead,
            DeadCount,
            Hurt,
            HurtCount,
            Leak,
            Damage,
            OfficeInvolved,
            Evacuation,
            Closure,
        };

        return Task.FromResult(string.Join(",", props) + string.Join(",", Items.Select(a => $"[{a.ZonItems.LatkaId},{a.ZonItems.Material},{a.ZonItems.Mnozstvi},{a.ZonItems.Selhani},{a.ZonItems.ZadrProst}]")));
    }

    [RelayCommand]
    private async Task PrintAsync()
    {
        IsBusy = true;
        // IsBusy is cleared only after the report is built and printed.
        await ReportUtils.PrintAsync(await CreateReport());
        IsBusy = false;
    }

    [RelayCommand]
    private async Task PrintPreviewAsync()
    {
        IsBusy = true;
        await ReportUtils.PrintPreviewAsync(await CreateReport());
        IsBusy = false;
    }

    [RelayCommand]
    private async Task ExportPdfAsync()
    {
        IsBusy = true;
        // The file name uses _zon.Id, which keeps its default until the report has been saved.
        await ReportUtils.GetPathAndExportToPdfAsync(await CreateReport(), $"{Gen.accidentReport_title} {_zon.Id}");
        IsBusy = false;
    }

    [RelayCommand]
    private async Task ExportDocxAsync()
    {
        IsBusy = true;
        await ReportUtils.GetPathAndExportToDocxAsync(await CreateReport(), $"{Gen.accidentReport_title} {_zon.Id}");
        IsBusy = false;
    }

    /// <summary>
    /// Fills a fresh Zon on a background task, so reports show unsaved edits without changing _zon;
    /// the current Items collection is passed directly.
    /// </summary>
    private async Task<ReportZprava> CreateReport()
    {
        return await Task.Run(() =>
        {
            Zon zon = new();
            UpdateAccidentReportData(zon);
            return new ReportZprava(zon, Items);
        });
    }
}
