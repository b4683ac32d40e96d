/*
 * Lists the stored protocols, highest Id first, and lets the user add, edit, delete, print or
 * export them, or open a checklist for one. Each database access opens its own short-lived context
 * from DbHelper, and most run on a background thread through Task.Run. Opening a checklist loads
 * the checklist linked by ChlId, or creates and saves a new one. It then writes that checklist's
 * Id onto the protocol before navigating. Reports are built from the protocol's stored field/value
 * pairs, with the protocol's version choosing the layout.
 */
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Data;
using Data.Contexts;
using Data.Models;
using DevExpress.XtraReports.UI;
using Logic.Config;
using Logic.Localization;
using Logic.Reports;

namespace Logic.ViewModels;

public partial class ProtokolyViewModel : BaseViewModel
{
    /// <summary>
    /// Filled by LoadProtocols. The add and remove commands change it in place instead of reloading
    /// it.
    /// </summary>
    public DarkObservableCollection<Prot> Protocols { get; set; } = new();

    [ObservableProperty]
    private Prot _selectedProt;

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.CheckProtocol;
    }

    /// <summary>
    /// The title loads first, then the protocols, one after the other.
    /// </summary>
    public override async Task InitializeAsync()
    {
        await LoadUiLanguage();
        await ReloadAsync();
    }

    public async Task ReloadAsync()
    {
        await Task.Run(LoadProtocols);
    }

    private void LoadProtocols()
    {
        // Clearing first keeps a reload from duplicating rows already shown.
        Protocols.Clear();
        List<Prot> loadedProtocols = GetProtocols();
        // The whole loaded list is passed in one call with a single Add action, not added item by
        // item.
        Protocols.AddRange(loadedProtocols, NotifyCollectionChangedAction.Add);
    }

    private List<Prot> GetProtocols()
    {
        using PellatoContext db = DbHelper.GetContext();
        // ToList runs the query before the context is disposed. Ids 3, 7 and 5 come out as 7, 5,
        // 3.
        return db.Prot.OrderByDescending(a => a.Id).ToList();
    }

    [RelayCommand]
    private async Task AddProtocolAsync()
    {
        // The callback gets the newly created protocol and appends it without querying again.
        await NavigatorService.PushProtokolAsync(newProt =>
        {
            Protocols.Add(newProt);
        });
    }

    [RelayCommand]
    private async Task EditProtocolAsync(Prot prot)
    {
        // An edit reloads the whole list, so changed values are read back from the database.
        await NavigatorService.PushProtokolAsync(async changedProt =>
        {
            await ReloadAsync();
        }, prot);
    }
    
    [RelayCommand]
    private async Task RemoveProtocolAsync(Prot prot)
    {
        // If the user declines, both the database and the list stay untouched.
        if (!await AlertsService.DisplayAlert(
                Gen.common_delete, Gen.protocols_deleteProtocolConfirmation, Gen.common_yes, Gen.common_no))
        {
            return;
        }

        using (PellatoContext db = DbHelper.GetContext())
        {
            // prot comes from another context; Remove attaches it and SaveChanges deletes it by
            // key.
            db.Prot.Remove(prot);
            db.SaveChanges();
        }
        // The item leaves the list only after the delete is saved; if SaveChanges throws, this
        // line is skipped.
        Protocols.Remove(prot);
    }

    [RelayCommand]
    private async Task OpenChecklistAsync(Prot prot)
    {
        IsBusy = true;
        Chl checklist = await CreateOrGetChecklistForProt(prot);
        // The link is saved before navigating, so the protocol already points to the checklist
        // being opened.
        await UpdateProtocolsChecklistId(prot, checklist);
        await NavigatorService.PushChecklistAsync(checklist, () => Task.CompletedTask);
        IsBusy = false;
    }

    private async Task<Chl> CreateOrGetChecklistForProt(Prot prot)
    {
        return await Task.Run(() =>
        {
            Chl loadedChecklist = null;
            // The pattern is false for null, 0 and negative values, so ChlId null or 0 goes
            // straight to creating a checklist.
            if (prot.ChlId is > 0)
            {
                using PellatoContext db = DbHelper.GetContext();
                loadedChecklist = db.Chl.FirstOrDefault(a => a.Id == prot.ChlId);
            }

            // This also covers a ChlId whose row is gone: FirstOrDefault returns null, and a fresh
            // checklist is created.
            loadedChecklist ??= CreateAndSaveChl();
            return loadedChecklist;
        });
    }

    private Chl CreateAndSaveChl()
    {
        var chl = new Chl();
        using PellatoContext db = DbHelper.GetContext();
        db.Chl.Add(chl);
        // Saving gives chl its stored Id, which UpdateProtocolsChecklistId then copies onto the
        // protocol.
        db.SaveChanges();
        
        return chl;
    }

    private async Task UpdateProtocolsChecklistId(Prot prot, Chl chl)
    {
        var db = DbHelper.GetContext();
        try
        {
            // The change is set on the shared instance, so the list item shows the new link too.
            prot.ChlId = chl.Id;
            // Update marks the whole detached entity as modified, so every column is written, not
            // only ChlId.
            db.Update(prot);
            await db.SaveChangesAsync();
        }
        finally
        {
            db?.Dispose();
        }
    }

    private async Task LoadUiLanguage()
    {
        await Task.Run(() =>
        {
            using PellatoContext db = DbHelper.GetContext();
            Title = DbHelper.GetWord(db, "STitleList", "protocol", CurrentLanguage.ToString());
        });
    }

    [RelayCommand]
    public async Task PrintAsync(Prot prot)
    {
        IsBusy = true;
        XtraReport report = await CreateReport(prot);
        await ReportUtils.PrintAsync(report);
        IsBusy = false;
    }

    [RelayCommand]
    public async Task PrintPreviewAsync(Prot prot)
    {
        IsBusy = true;
        XtraReport report = await CreateReport(prot);
        await ReportUtils.PrintPreviewAsync(report);
        IsBusy = false;
    }

    [RelayCommand]
    private async Task ExportPdfAsync(Prot prot)
    {
        IsBusy = true;
        XtraReport report = await CreateReport(prot);
        // The suggested file name is the localized title followed by the Id, for example "<title>
        // 42".
        await ReportUtils.GetPathAndExportToPdfAsync(report, $"{Gen.protokol_checkProtocol} {prot.Id}");
        IsBusy = false;
    }

    [RelayCommand]
    private async Task ExportDocxAsync(Prot prot)
    {
        IsBusy = true;
        XtraReport report = await CreateReport(prot);
        await ReportUtils.GetPathAndExportToDocxAsync(report, $"{Gen.protokol_checkProtocol} {prot.Id}");
        IsBusy = false;
    }
    
    private async Task<XtraReport> CreateReport(Prot prot)
    {
        return await Task.Run(() =>
        {
            using PellatoContext db = DbHelper.GetContext();
            // ToDictionary throws if one protocol has two rows with the same Field.
            Dictionary<string, string> dictionary = db.ProtValues.Where(a => a.ProtId == prot.Id).ToDictionary(a => a.Field, b => b.Value);
            return ProtokolUtils.CreateReportByVersion(prot.Version, prot, dictionary, CurrentLanguage);
        });
    }
}
