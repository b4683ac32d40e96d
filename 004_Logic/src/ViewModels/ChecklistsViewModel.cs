/*
 * Shows the stored checklists newest first, with column titles looked up in the database for the
 * current UI language, and lets the user add, edit, delete, print, preview or export them.
 * InitializeAsync loads the titles and then the list. The add and edit pages get
 * ReloadChecklistsAsync as a callback, so the list can be rebuilt from the database. Print,
 * preview and both exports build their report through CreateReport. Changing SelectedChecklist
 * makes those four commands re-check whether they can run.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using Logic.Config;
using Logic.Localization;
using Logic.Reports;
using Logic.Services;
using Logic.SharedConverters;
using Microsoft.EntityFrameworkCore;

namespace Logic.ViewModels;

public partial class ChecklistsViewModel : BaseViewModel
{
    public DarkObservableCollection<Chl> Checklists { get; set; } = new();

    [ObservableProperty]
    private string _numberTitle;

    [ObservableProperty]
    private string _placeTitle;

    [ObservableProperty]
    private string _dateTitle;

    [ObservableProperty]
    private string _licplateTitle;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(PrintCommand))]
    [NotifyCanExecuteChangedFor(nameof(PrintPreviewCommand))]
    [NotifyCanExecuteChangedFor(nameof(ExportDocxCommand))]
    [NotifyCanExecuteChangedFor(nameof(ExportPdfCommand))]
    private Chl _selectedChecklist;

    /// <summary>
    /// Ties this view model to the versions listed for the checklist feature.
    /// </summary>
    protected override PellaToVersion[] GetSupportedVersions() => VersionsSupportedByFeature.Checklist;

    public override async Task InitializeAsync()
    {
        await LoadUiLanguage();
        await ReloadChecklistsAsync();
    }

    private async Task ReloadChecklistsAsync()
    {
        using PellatoContext db = DbHelper.GetContext();
        // Sorting by descending Id puts the highest Id first, e.g. Ids 3, 7, 5 become 7, 5, 3.
        List<Chl> checklists = await db.Chl.OrderByDescending(a => a.Id).ToListAsync();
        // Replaces the whole collection in one step rather than adding rows one by one.
        Checklists.ReplaceRange(checklists);
    }

    [RelayCommand]
    private async Task AddChecklistAsync()
    {
        // The reload method is passed as a callback, not called here.
        await NavigatorService.PushChecklistAsync(ReloadChecklistsAsync);
    }

    [RelayCommand]
    private async Task EditChecklistAsync(Chl chl)
    {
        await NavigatorService.PushChecklistAsync(chl, ReloadChecklistsAsync);
    }

    [RelayCommand]
    private async Task RemoveChecklistAsync(Chl chl)
    {
        bool confirmed = await AlertsService.DisplayAlert(Gen.common_delete, Gen.common_DoYouWantToDeleteThisItem,
            Gen.common_yes, Gen.common_no);
        if (!confirmed)
            return;

        using (PellatoContext db = DbHelper.GetContext())
        {
            // The child items matching the checklist's Id are removed before the checklist itself.
            // Both removals are saved by one SaveChangesAsync, so no item row is left pointing at
            // a deleted checklist.
            db.ChlItems.RemoveRange(db.ChlItems.Where(a => a.ChlId == chl.Id));
            db.Chl.Remove(chl);
            await db.SaveChangesAsync();
        }

        // Removes the row from the shown collection directly instead of querying the database
        // again.
        Checklists.Remove(chl);
    }

    private async Task LoadUiLanguage()
    {
        // Runs the four word lookups through Task.Run.
        await Task.Run(() =>
        {
            string lang = CurrentLanguage.ToString();
            using PellatoContext db = DbHelper.GetContext();
            NumberTitle = db.GetWord("SColumn1", "checklist", lang);
            PlaceTitle = db.GetWord("SColumn2", "checklist", lang);
            DateTitle = db.GetWord("SColumn3", "checklist", lang);
            LicplateTitle = db.GetWord("SColumn4", "checklist", lang);
        });
    }

    /// <summary>
    /// The check uses the command parameter, so a null checklist disables that command.
    /// </summary>
    private bool CanPrintOrExport(Chl checklist) => checklist is not null;

    [RelayCommand(CanExecute = nameof(CanPrintOrExport))]
    private async Task PrintAsync(Chl chl)
    {
        ReportKontrolniList report = CreateReport(chl);
        await report.PrintAsync();
    }

    [RelayCommand(CanExecute = nameof(CanPrintOrExport))]
    private async Task PrintPreviewAsync(Chl chl)
    {
        ReportKontrolniList report = CreateReport(chl);
        await report.PrintPreviewAsync();
    }

    [RelayCommand(CanExecute = nameof(CanPrintOrExport))]
    private async Task ExportPdfAsync(Chl chl)
    {
        ReportKontrolniList report = CreateReport(chl);
        // The suggested file name is the localized title followed by the formatted checklist
        // number.
        await report.GetPathAndExportToPdfAsync(Gen.checklist_title + " " + ChecklistNumberDisplay.Convert(chl.Id));
    }

    [RelayCommand(CanExecute = nameof(CanPrintOrExport))]
    private async Task ExportDocxAsync(Chl chl)
    {
        ReportKontrolniList report = CreateReport(chl);
        await report.GetPathAndExportToDocxAsync(Gen.checklist_title + " " + ChecklistNumberDisplay.Convert(chl.Id));
    }

    private ReportKontrolniList CreateReport(Chl chl)
    {
        using PellatoContext db = DbHelper.GetContext();
        // ToList loads the items before the context is disposed, so the report gets a list it can
        // still use afterwards.
        List<ChlItems> chlItems = db.ChlItems.Where(a => a.ChlId == chl.Id).ToList();
        return new ReportKontrolniList(chl, chlItems, CurrentLanguage);
    }
}
