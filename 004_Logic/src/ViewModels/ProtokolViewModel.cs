/*
 * Backs a form for creating or editing one check protocol. Header fields live in bindable
 * properties, while the form's free field values pass through two delegates that the view
 * supplies. InitializeAsync prepares the form in one of two ways. For a new record, it applies the
 * default version and the default checking authority. For an existing record, it loads the stored
 * values into the view. Saving writes the header first, then replaces the field rows, then
 * notifies the caller and leaves the page. The print and export commands build a report from the
 * header and the view's current values without saving anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Logic.Config;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using DevExpress.XtraReports.UI;
using Logic.Helpers;
using Logic.Reports;
using Logic.Features.Settings;
using Logic.HelperModels;
using Microsoft.EntityFrameworkCore;

namespace Logic.ViewModels;

public partial class ProtokolViewModel : BaseViewModel
{
    /// <summary>
    /// Both delegates are invoked with ?., so if the view has not set them yet, loading silently
    /// shows nothing and reading yields null.
    /// </summary>
    public Func<Dictionary<string,string>>? GetUiDataAction { get; set; }
    public Action<Dictionary<string,string>>? SetUiDataAction { get; set; }

    private readonly Action<Prot>? _finishedCallback;
    private readonly Prot _currentProt;
    private readonly bool _isNewProt;

    /// <summary>
    /// Turns a repeated save of a new record into an update instead of adding the same row a second
    /// time.
    /// </summary>
    private bool _hasBeenSaved;

    public IEnumerable<ProtokolSpecifics> AvailableSpecifics { get; } = ProtokolSpecifics.CurrentlyAvailableVersions;
    
    public ProtokolViewModel(Action<Prot>? finishedCallback)
    {
        _isNewProt = true;
        _finishedCallback = finishedCallback;
        _currentProt = new Prot
        {
            Date = DateTime.Now
        };
    }
    
    public ProtokolViewModel(Action<Prot>? finishedCallback, Prot prot)
    {
        _isNewProt = false;
        _finishedCallback = finishedCallback;
        _currentProt = prot;
        // This assigns the backing field directly, so an existing record's version is known before
        // InitializeAsync and UpdateProtValuesFromUI can rely on Specifics.
        _specifics = ProtokolSpecifics.GetByVersionKeyOrDefault(prot.Version);
    }

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.CheckProtocol;
    }

    public override async Task InitializeAsync()
    {
        Place = _currentProt.Place;
        Licplate = _currentProt.Licplate;
        Date = _currentProt.Date;

        if (_isNewProt)
        {
            // The setting's version key is resolved to its specifics, and the key stored on the
            // record comes from that result, so the two always match.
            ProtokolSpecifics specifics = ProtokolSpecifics.GetByVersionKeyOrDefault(DI.Resolve<IAppSettings>().ProtocolDefaultVersion.Value)!;
            _currentProt.Version = specifics.VersionKey;
            Specifics = specifics;
            // The form's checking authority ("tbOrgan") starts as the one set in the settings.
            SetUiDataAction?.Invoke(new Dictionary<string, string> { ["tbOrgan"] = DI.Resolve<IAppSettings>().ProtocolCheckOrgan.Value });
        }
        else
        {
            await LoadData();
        }
    }

    #region DataPersistance

    private async Task LoadData()
    {
        Dictionary<string, string> data;
        using (PellatoContext db = DbHelper.GetContext())
        {
            // Field names become dictionary keys, so two rows with the same Field for one record
            // would make ToDictionaryAsync throw.
            data = await db.ProtValues
                .Where(a => a.ProtId == _currentProt.Id)
                .ToDictionaryAsync(a => a.Field, b => b.Value);
        }
        SetUiDataAction?.Invoke(data);
    }

    private async Task SaveData()
    {
        Dictionary<string, string>? data = GetUiDataAction?.Invoke();
        await Task.Run(() =>
        {
            using PellatoContext db = DbHelper.GetContext();

            // The removals and the additions are committed by one SaveChanges call, so the stored
            // fields are replaced as a whole rather than merged.
            db.ProtValues.RemoveRange(db.ProtValues.Where(a => a.ProtId == _currentProt.Id));
            db.ProtValues.AddRange(data.Select(a => new ProtValues
            {
                ProtId = _currentProt.Id,
                Field = a.Key,
                Value = a.Value,
            }));

            db.SaveChanges();
        });
    }

    private async Task SaveProt()
    {
        await Task.Run(() =>
        {
            using PellatoContext db = DbHelper.GetContext();

            // Copies the bound header values onto the record just before it is added or updated.
            UpdateProtValuesFromUI();

            if (_isNewProt && !_hasBeenSaved)
                db.Prot.Add(_currentProt);
            else
                db.Prot.Update(_currentProt);

            db.SaveChanges();

            _hasBeenSaved = true;
        });
    }

    #endregion

    #region BindableCommands

    [RelayCommand]
    private async Task SaveAsync()
    {
        // The field rows reference _currentProt.Id, so the header is stored before them.
        await SaveProt();
        await SaveData();
        _finishedCallback?.Invoke(_currentProt);
        // The callback receives the saved record before the page is removed from navigation.
        await NavigatorService.PopAsync<ProtokolViewModel>(this);
    }

    [RelayCommand]
    public async Task PrintAsync()
    {
        base.IsBusy = true;
        await ReportUtils.PrintAsync(CreateReport());

        base.IsBusy = false;
    }

    [RelayCommand]
    public async Task PrintPreviewAsync()
    {
        base.IsBusy = true;

        await ReportUtils.PrintPreviewAsync(CreateReport());
        base.IsBusy = false;
    }

    [RelayCommand]
    private async Task ExportPdfAsync()
    {
        base.IsBusy = true;

        // The exported file is named after the localized protocol title followed by the record's
        // Id.
        await ReportUtils.GetPathAndExportToPdfAsync(CreateReport(), $"{Localization.Gen.protokol_checkProtocol} {_currentProt.Id}");

        base.IsBusy = false;
    }

    [RelayCommand]
    private async Task ExportDocxAsync()
    {
        base.IsBusy = true;

        await ReportUtils.GetPathAndExportToDocxAsync(CreateReport(), $"{Localization.Gen.protokol_checkProtocol} {_currentProt.Id}");

        base.IsBusy = false;
    }

    #endregion

    #region Properties

    [ObservableProperty]
    private string? _place;

    [ObservableProperty]
    private string? _licplate;

    [ObservableProperty]
    private DateTime? _date;

    [ObservableProperty]
    private ProtokolSpecifics? _specifics;

    #endregion

    private XtraReport CreateReport()
    {
        Dictionary<string, string>? uiData = GetUiDataAction?.Invoke();
        // Pushes the current header edits onto the record so the report shows unsaved changes;
        // nothing is written to the database here.
        UpdateProtValuesFromUI();
        return ProtokolUtils.CreateReportByVersion(Specifics?.VersionKey, _currentProt,uiData, CurrentLanguage);
    }

    private void UpdateProtValuesFromUI()
    {
        // Requires Specifics to be set, which happens in InitializeAsync for new records and in
        // the constructor for existing ones.
        _currentProt.Version = Specifics!.VersionKey;
        _currentProt.Place = Place;
        _currentProt.Licplate = Licplate;
        _currentProt.Date = Date;
    }
}
