/*
 * Backs a list of accident reports (Zon records). It loads localized column titles and all records
 * on a worker thread. Add and edit open the report page through navigation and pass a reload
 * callback. Delete asks for confirmation, then removes the report and its items from the database
 * and from the list. Print, preview, PDF and DOCX export each build a ReportZprava off the UI
 * thread and hand it to ReportUtils while IsBusy is raised.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.Localization;
using Logic.Reports;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Helpers.Search;

namespace Logic.ViewModels {

    public partial class AccidentReportsViewModel : BaseViewModel {

        private readonly INavigationService _navigator;
        private readonly IMatterSearcher _matterSearcher;

        /// <summary>
        /// Cleared and refilled from a worker thread in LoadAccidentReports, not replaced, so
        /// bindings keep the same instance.
        /// </summary>
        public DarkHelpers.DarkObservableCollection<Zon> AccidentReports { get; set; } = new();

        [ObservableProperty]
        private Zon _selectedAccidentReport;

        [ObservableProperty]
        private string _idTitle;

        [ObservableProperty]
        private string _kindTitle;

        [ObservableProperty]
        private string _trainNumberTitle;

        [ObservableProperty]
        private string _dateTitle;

        [ObservableProperty]
        private string _placeTitle;

        public AccidentReportsViewModel() {
            _navigator = NavigatorService;
            _matterSearcher = DI.Resolve<IMatterSearcher>();
        }

        protected override PellaToVersion[] GetSupportedVersions() {
            return VersionsSupportedByFeature.AccidentReport;
        }

        public override async Task InitializeAsync() {
            await LoadUiLanguage();
            // Titles are loaded before the list, and both run one after the other.
            await ReloadAsync();
        }

        public async Task ReloadAsync() {
            await Task.Run(LoadAccidentReports);
        }

        /// <summary>
        /// Clearing first keeps repeated reloads from duplicating rows. All records are read with
        /// one query and added to the collection in a single AddRange call.
        /// </summary>
        private void LoadAccidentReports() {
            AccidentReports.Clear();
            using var db = DbHelper.GetContext();
            var reports = db.Zon.ToList();
            AccidentReports.AddRange(reports, NotifyCollectionChangedAction.Add);
        }

        [RelayCommand]
        private async Task AddAccidentReportAsync() {
            // The callback lets the pushed page trigger ReloadAsync, so the list reflects what it
            // saved.
            await _navigator.PushAccidentReportAsync(async () => await ReloadAsync());
        }

        [RelayCommand]
        private async Task EditAccidentReportAsync(Zon zon) {
            await _navigator.PushAccidentReportAsync(async () => await ReloadAsync(), zon);
        }

        [RelayCommand]
        private async Task RemoveAccidentReportAsync(Zon zon) {
            bool doDelete = await AlertsService.DisplayAlert(Gen.common_delete, Gen.common_DoYouWantToDeleteThisItem, Gen.common_yes, Gen.common_no);

            if (!doDelete) {
                return;
            }

            // smazat vsechny casti ZON a ZON
            using var db = DbHelper.GetContext();

            // The report's items are matched by ZonId and marked for deletion together with the
            // report itself. A single SaveChangesAsync then commits both.
            db.ZonItems.RemoveRange(db.ZonItems.Where(a => a.ZonId == zon.Id));
            db.Zon.Remove(zon);

            await db.SaveChangesAsync();

            // Only the in-memory list is updated here, so no full reload is needed after a delete.
            AccidentReports.Remove(zon);
        }

        private async Task LoadUiLanguage() {
            await Task.Run(() => {
                var currLang = CurrentLanguage.ToString();

                using var db = DbHelper.GetContext();
                // Each title is looked up by its key in the "zon" word group for the current UI
                // language.
                Title = DbHelper.GetWord(db, "SListTitle", "zon", currLang);
                IdTitle = DbHelper.GetWord(db, "SId", "zon", currLang);
                KindTitle = DbHelper.GetWord(db, "SKind", "zon", currLang);
                TrainNumberTitle = DbHelper.GetWord(db, "SListTrainNumber", "zon", currLang);
                DateTitle = DbHelper.GetWord(db, "SDate", "zon", currLang);
                PlaceTitle = DbHelper.GetWord(db, "SPlace", "zon", currLang);
            });
        }

        [RelayCommand]
        private async Task PrintAsync(Zon zon) {
            // IsBusy brackets report creation and the print call so the UI can show progress.
            IsBusy = true;

            var report = await CreateReport(zon);
            await ReportUtils.PrintAsync(report);

            IsBusy = false;
        }

        [RelayCommand]
        private async Task PrintPreviewAsync(Zon zon) {
            IsBusy = true;

            var report = await CreateReport(zon);
            await ReportUtils.PrintPreviewAsync(report);

            IsBusy = false;
        }

        [RelayCommand]
        private async Task ExportPdfAsync(Zon zon) {
            IsBusy = true;

            var report = await CreateReport(zon);
            // The suggested file name is the localized title plus the record id, e.g. "<title>
            // 12".
            await ReportUtils.GetPathAndExportToPdfAsync(report, $"{Gen.accidentReport_title} {zon.Id}");

            IsBusy = false;
        }

        [RelayCommand]
        private async Task ExportDocxAsync(Zon zon) {
            IsBusy = true;

            var report = await CreateReport(zon);
            await ReportUtils.GetPathAndExportToDocxAsync(report, $"{Gen.accidentReport_title} {zon.Id}");

            IsBusy = false;
        }

        private async Task<ReportZprava> CreateReport(Zon zon) {
            return await Task.Run(() => {
                // Item gathering and report construction both run inside Task.Run, keeping that
                // work off the UI thread.
                var items = AccidentReportViewModel.GetItemsForZonAsync(zon, _matterSearcher);
                return new ReportZprava(zon, items);
            });
        }
    }
}
