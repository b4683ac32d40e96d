/*
 * Opens WPF windows for the app's screens and closes them again. Each Push method builds a view
 * model from its arguments, creates the matching window around it and passes both to
 * ShowIfSupported or ShowModalIfSupported. Those helpers ask the view model whether the feature is
 * supported. If it is, they show the window, non-modally or as a dialog; if not, they show a
 * localized alert and close the window. PopAsync closes a window by finding the open window whose
 * DataContext is the given view model. PassTheMainWindow is a static helper that moves
 * Application.MainWindow to another open window of four listed view types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Pellato.Wpf.Views;
using Pellato.Wpf.Windows;
using Data.Models;
using Logic.Features.Backup;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using Logic.ViewModels;
using Microsoft.Extensions.Logging;

namespace Pellato.Wpf.Implementations
{
    /// <summary>
    /// Implements INavigationService for the desktop; the windows themselves are the only state,
    /// and they are reached through Application.Current.Windows.
    /// </summary>
    public class DesktopNavigationService : INavigationService
    {
        private readonly ILogger<DesktopNavigationService> _logger;
        /// <summary>
        /// Used only by ShowFeatureNotSupported to tell the user that a requested screen cannot be
        /// opened.
        /// </summary>
        private readonly IAlerts _alerts;

        /// <summary>
        /// Alerts are injected, but the logger is taken from the static DI locator rather than from
        /// the constructor parameters.
        /// </summary>
        public DesktopNavigationService(IAlerts alerts)
        {
            _alerts = alerts;
            _logger = DI.GetLogger<DesktopNavigationService>();
        }

        #region Use internally
        /// <summary>
        /// Shows the window non-modally, so the returned task completes as soon as the window is
        /// open, not when it closes. The view is already constructed when this runs, so its
        /// constructor has executed even for an unsupported feature. In that case the window is
        /// never shown: the alert is awaited first and the window is closed afterwards.
        /// </summary>
        private async Task ShowIfSupported(BaseViewModel vm, Window view)
        {
            if (vm.IsSupported())
            {
                view.Show();
            }
            else
            {
                await ShowFeatureNotSupported();
                view.Close();
            }
        }
        /// <summary>
        /// Same check as ShowIfSupported, but ShowDialog blocks until the dialog is dismissed.
        /// Callers that await the Push method therefore resume only after the user closes the
        /// window, and other windows of the app are disabled meanwhile.
        /// </summary>
        private async Task ShowModalIfSupported(BaseViewModel vm, Window view)
        {
            if (vm.IsSupported())
            {
                view.ShowDialog();
            }
            else
            {
                await ShowFeatureNotSupported();
                view.Close();
            }
        }
        /// <summary>
        /// All three strings come from the Gen localization resources, so the alert follows the
        /// current UI language.
        /// </summary>
        private async Task ShowFeatureNotSupported()
            => await _alerts.DisplayAlert(Gen.common_featureNotSupportedTitle, Gen.common_featureNotSupportedText, Gen.common_ok);

        /// <summary>
        /// Sets <see cref="Application.MainWindow"/> to a window other than the <paramref name="closingView"/>. If such a window doesn't exist, nothig happens.
        /// </summary>
        /// <param name="closingView">The View about to be closed or otherwise stopped being a <b>MainWindow</b>. This is generic type, so no need to cast it to <see cref="Window"/></param>
        public static void PassTheMainWindow<T>(T closingView) where T : Window
        {
            // The order of these four AddRange calls decides which window wins, because the first
            // remaining candidate is chosen below. Example: with a MainView and a PrevodnikView
            // open, closing a PredpisyView makes the MainView the MainWindow.
            List<Window> mainWindows = new();
            mainWindows.AddRange(Application.Current.Windows.OfType<MainView>());
            mainWindows.AddRange(Application.Current.Windows.OfType<PredpisyView>());
            mainWindows.AddRange(Application.Current.Windows.OfType<ObalyVIew>());
            mainWindows.AddRange(Application.Current.Windows.OfType<PrevodnikView>());

            // Candidates are filtered by runtime type, not by instance. A second open window of
            // the same type as the closing one is therefore excluded as well. Example: with two
            // MainView windows and one ObalyVIew open, closing one MainView hands MainWindow to
            // the ObalyVIew, not to the other MainView.
            Type closingViewType = closingView.GetType();

            var otherWindows = mainWindows.Where(a => a.GetType() != closingViewType);
            // When no other candidate exists, MainWindow is left as it was and only a warning is
            // logged; callers must not assume the property has changed.
            if (otherWindows.Count() > 0)
                Application.Current.MainWindow = otherWindows.FirstOrDefault();
            else
                DI.GetLogger<DesktopNavigationService>().LogWarning($"Couldn't set the MainWindow to any other window that the closing {closingView.GetType()}");
        }
        #endregion

        #region INavigationService Implementation
        /// <summary>
        /// The two PushMainAsync overloads differ only in whether a latkaId is forwarded to
        /// MainViewModel; the window and the support check are the same.
        /// </summary>
        public async Task PushMainAsync(ZenrenexVersion version, LanguageCode lang)
        {
            MainViewModel vm = new(version, lang);
            await ShowIfSupported(vm, new MainView(vm));
        }

        public async Task PushMainAsync(ZenrenexVersion version, LanguageCode lang, string latkaId)
        {
            MainViewModel vm = new(version, lang, latkaId);
            await ShowIfSupported(vm, new MainView(vm));
        }

        /// <summary>
        /// The second PushPredpisyAsync overload forwards the predpis string to the view model;
        /// window creation is identical.
        /// </summary>
        public async Task PushPredpisyAsync(ZenrenexVersion version, LanguageCode lang)
        {
            PredpisyViewModel vm = new(version, lang);
            await ShowIfSupported(vm, new PredpisyView(vm));
        }

        public async Task PushPredpisyAsync(ZenrenexVersion version, LanguageCode lang, string predpis)
        {
            PredpisyViewModel vm = new(version, lang, predpis);
            await ShowIfSupported(vm, new PredpisyView(vm));
        }

        /// <summary>
        /// MdView, ErgWindow and ObalyVIew below follow the same pattern: an overload without an
        /// identifier and one that forwards a string to the view model. None of these take a
        /// language.
        /// </summary>
        public async Task PushMdAsync(ZenrenexVersion version)
        {
            MdViewModel vm = new(version);
            await ShowIfSupported(vm, new MdView(vm));
        }

        public async Task PushMdAsync(ZenrenexVersion version, string md)
        {
            MdViewModel vm = new(version, md);
            await ShowIfSupported(vm, new MdView(vm));
        }

        public async Task PushErgAsync(ZenrenexVersion version)
        {
            ErgViewModel vm = new(version);
            await ShowIfSupported(vm, new ErgWindow(vm));
        }

        public async Task PushErgAsync(ZenrenexVersion version, string erg)
        {
            ErgViewModel vm = new(version, erg);
            await ShowIfSupported(vm, new ErgWindow(vm));
        }

        public async Task PushObalyAsync(ZenrenexVersion version)
        {
            ObalyViewModel vm = new(version);
            await ShowIfSupported(vm, new ObalyVIew(vm));
        }

        public async Task PushObalyAsync(ZenrenexVersion version, string obal)
        {
            ObalyViewModel vm = new(version, obal);
            await ShowIfSupported(vm, new ObalyVIew(vm));
        }

        /// <summary>
        /// PrevodnikView is one of the four types PassTheMainWindow considers, so a window opened
        /// here can later receive Application.MainWindow.
        /// </summary>
        public async Task PushPrevodnikAsync(ZenrenexVersion version, LanguageCode lang)
        {
            PrevodnikViewModel vm = new(version, lang);
            await ShowIfSupported(vm, new PrevodnikView(vm));
        }

        public async Task PushPrevodnikAsync(ZenrenexVersion version, LanguageCode lang, string odpad)
        {
            PrevodnikViewModel vm = new(version, lang, odpad);
            await ShowIfSupported(vm, new PrevodnikView(vm));
        }

        /// <summary>
        /// Parameter order here is language before version, unlike most other Push methods; the
        /// arguments are passed to SynonymViewModel in that order.
        /// </summary>
        public async Task PushSynonymAsync(LanguageCode lang, ZenrenexVersion version, string un)
        {
            SynonymViewModel vm = new(lang, version, un);
            await ShowIfSupported(vm, new SynonymView(vm));
        }

        public async Task PushOmezMnozAsync(ZenrenexVersion version, LanguageCode lang, string id, string un)
        {
            OmezMnozViewModel vm = new(version, lang, id, un);
            await ShowIfSupported(vm, new OmezMnozView(vm));
        }

        /// <summary>
        /// The overloads without a css list pass a new empty list, so BasicHtmlViewModel always
        /// receives a list instance rather than null from these paths.
        /// </summary>
        public async Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges)
        {
            BasicHtmlViewModel vm = new(content, title, allowShowChanges, new());
            await ShowIfSupported(vm, new BasicHtmlView(vm));
        }

        public async Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges, List<string> cssFileNames)
        {
            BasicHtmlViewModel vm = new(content, title, allowShowChanges, cssFileNames);
            await ShowIfSupported(vm, new BasicHtmlView(vm));
        }

        /// <summary>
        /// This overload and the one below are told apart from the css-list overloads by the extra
        /// bool addLinks. A fourth positional argument of type bool selects this one and a
        /// List&lt;string&gt; selects the earlier one.
        /// </summary>
        public async Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges, bool addLinks)
        {
            BasicHtmlViewModel vm = new(content, title, allowShowChanges, addLinks, new());
            await ShowIfSupported(vm, new BasicHtmlView(vm));
        }

        public async Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges, bool addLinks, List<string> cssFileNames)
        {
            BasicHtmlViewModel vm = new(content, title, allowShowChanges, addLinks, cssFileNames);
            await ShowIfSupported(vm, new BasicHtmlView(vm));
        }

        /// <summary>
        /// The options overload sends everything through one BasicHtmlOptions object instead of
        /// separate flags.
        /// </summary>
        public async Task PushBasicHtmlViewAsync(string content, string title, BasicHtmlOptions options)
        {
            BasicHtmlViewModel vm = new(content, title, options);
            await ShowIfSupported(vm, new BasicHtmlView(vm));
        }

        /// <summary>
        /// SpolNakl and NahZapis take the same arguments (version, image list and first matter) and
        /// hand them unchanged to their view models.
        /// </summary>
        public async Task PushSpolNaklViewAsync(ZenrenexVersion version, List<ZenrenexImageDto> znacky, DecryptableZenrenex firstMatter)
        {
            SpolNaklViewModel vm = new(version, znacky, firstMatter);
            await ShowIfSupported(vm, new SpolNaklView(vm));
        }

        public async Task PushNahZapisViewAsync(ZenrenexVersion version, List<ZenrenexImageDto> znacky, DecryptableZenrenex firstMatter)
        {
            NahZapisViewModel vm = new(version, znacky, firstMatter);
            await ShowIfSupported(vm, new NahZapisView(vm));
        }

        public async Task PushStandardKapalinaViewAsync(ZenrenexVersion version, string un)
        {
            StandardKapalinaViewModel vm = new(version, un);
            await ShowIfSupported(vm, new StandardKapalinaView(vm));
        }

        public async Task PushTypCistVozViewAsync(ZenrenexVersion version, LanguageCode lang, string code)
        {
            TypCistVozViewModel vm = new(version, lang, code);
            await ShowIfSupported(vm, new TypCistVozView(vm));
        }

        public async Task PushKcViewAsync(ZenrenexVersion version, LanguageCode lang, string code)
        {
            KcViewModel vm = new(version, lang, code);
            await ShowIfSupported(vm, new KcView(vm));
        }

        public async Task PushZkusTlakViewAsync(ZenrenexVersion version, LanguageCode lang, string un)
        {
            ZkusTlakViewModel vm = new(version, lang, un);
            await ShowIfSupported(vm, new ZkusTlakView(vm));
        }

        /// <summary>
        /// Search opens as a modal dialog, so this task completes only after the search window is
        /// closed. The callback is stored in SearchViewModel and runs when a matter is picked
        /// there. closeSearchWhenMatterSelected is passed through as given, null included.
        /// </summary>
        public async Task PushSearchViewAsync(Func<DecryptableZenrenex, Task> matterSelectedAsyncCallback, bool? closeSearchWhenMatterSelected = null)
        {
            SearchViewModel vm = new(matterSelectedAsyncCallback, closeSearchWhenMatterSelected);
            await ShowModalIfSupported(vm, new SearchView(vm));
        }
        /// <summary>
        /// Synchronous-callback variant of the search dialog; overload resolution picks it when the
        /// argument is an Action rather than a Func returning Task.
        /// </summary>
        public async Task PushSearchViewAsync(Action<DecryptableZenrenex> matterSelectedCallback, bool? closeSearchWhenMatterSelected = null)
        {
            SearchViewModel vm = new(matterSelectedCallback, closeSearchWhenMatterSelected);
            await ShowModalIfSupported(vm, new SearchView(vm));
        }

        public async Task PushClassTreeViewAsync(ZenrenexVersion version, bool hp, string classId)
        {
            ClassTreeViewModel vm = new(version, hp, classId);
            await ShowIfSupported(vm, new ClassTreeView(vm));
        }

        public async Task PushPozNaKonstAsync(ZenrenexVersion version)
        {
            PozNaKonstViewModel vm = new(version);
            await ShowIfSupported(vm, new PozNaKonstView(vm));
        }

        /// <summary>
        /// code and changeCodeEnabled go straight to PokProPremCistViewModel; the longer overload
        /// also forwards un and m.
        /// </summary>
        public async Task PushPokProPremCistAsync(ZenrenexVersion version, LanguageCode lang, int code, bool changeCodeEnabled)
        {
            PokProPremCistViewModel vm = new(version, lang, code, changeCodeEnabled);
            await ShowIfSupported(vm, new PokProPremCistView(vm));
        }

        public async Task PushPokProPremCistAsync(ZenrenexVersion version, LanguageCode lang, int code, string un, bool m, bool changeCodeEnabled)
        {
            PokProPremCistViewModel vm = new(version, lang, code, un, m, changeCodeEnabled);
            await ShowIfSupported(vm, new PokProPremCistView(vm));
        }

        public async Task PushKcLatkyAsync(ZenrenexVersion version, LanguageCode lang, List<KcMatterDto> matters)
        {
            KcLatkyViewModel vm = new(version, lang, matters);
            await ShowIfSupported(vm, new KcLatkyView(vm));
        }

        public async Task PushPodlimitAsync(LanguageCode lang)
        {
            PodlimitViewModel vm = new(lang);
            await ShowIfSupported(vm, new PodlimitView(vm));
        }

        /// <summary>
        /// The two item overloads differ only in the element type of the sequence. Passing a bare
        /// null literal as the second argument would be ambiguous and fail to compile, so callers
        /// must supply a typed sequence.
        /// </summary>
        public async Task PushPodlimitAsync(LanguageCode lang, IEnumerable<NlItems> nlItemsToLoad)
        {
            PodlimitViewModel vm = new(lang, nlItemsToLoad);
            await ShowIfSupported(vm, new PodlimitView(vm));
        }

        public async Task PushPodlimitAsync(LanguageCode lang, IEnumerable<ChlItems> chlItemsToLoad)
        {
            PodlimitViewModel vm = new(lang, chlItemsToLoad);
            await ShowIfSupported(vm, new PodlimitView(vm));
        }

        public async Task PushNlAdresyAsync()
        {
            NlAdresyViewModel vm = new();
            await ShowIfSupported(vm, new NlAdresyView(vm));
        }

        /// <summary>
        /// The callback is not invoked here; NlAdresaViewModel receives it, and the overload with
        /// an address also passes that record.
        /// </summary>
        public async Task PushNlAdresaAsync(Action<NlAdresy> finishedCallback)
        {
            NlAdresaViewModel vm = new(finishedCallback);
            await ShowIfSupported(vm, new NlAdresaView(vm));
        }

        public async Task PushNlAdresaAsync(Action<NlAdresy> finishedCallback, NlAdresy address)
        {
            NlAdresaViewModel vm = new(finishedCallback, address);
            await ShowIfSupported(vm, new NlAdresaView(vm));
        }

        public async Task PushNlDokladyAsync()
        {
            NlDokladyViewModel vm = new();
            await ShowIfSupported(vm, new NlDokladyView(vm));
        }

        /// <summary>
        /// Both NlDoklad overloads hand the finishedCallback to the view model; the second also
        /// passes the existing Nl record.
        /// </summary>
        public async Task PushNlDokladAsync(Action finishedCallback)
        {
            NlDokladViewModel vm = new(finishedCallback);
            await ShowIfSupported(vm, new NlDokladView(vm));
        }

        public async Task PushNlDokladAsync(Action finishedCallback, Nl doklad)
        {
            NlDokladViewModel vm = new(finishedCallback, doklad);
            await ShowIfSupported(vm, new NlDokladView(vm));
        }

        public async Task PushAccidentReportsAsync()
        {
            AccidentReportsViewModel vm = new();
            await ShowIfSupported(vm, new AccidentReportsView(vm));
        }

        public async Task PushAccidentReportAsync(Action finishedCallback)
        {
            AccidentReportViewModel vm = new(finishedCallback);
            await ShowIfSupported(vm, new AccidentReportView(vm));
        }

        public async Task PushAccidentReportAsync(Action finishedCallback, Zon zon)
        {
            AccidentReportViewModel vm = new(finishedCallback, zon);
            await ShowIfSupported(vm, new AccidentReportView(vm));
        }

        /// <summary>
        /// The overload with nlItemsId forwards it as a third argument; the one without passes only
        /// the callback and nlId.
        /// </summary>
        public async Task PushNlDokladAddItemAsync(Action<NlItemsWithMatterDto> returnResultAction, int nlId, int nlItemsId)
        {
            NlDokladAddItemViewModel vm = new(returnResultAction, nlId, nlItemsId);
            await ShowIfSupported(vm, new NlDokladAddItemView(vm));
        }

        public async Task PushNlDokladAddItemAsync(Action<NlItemsWithMatterDto> returnResultAction, int nlId)
        {
            NlDokladAddItemViewModel vm = new(returnResultAction, nlId);
            await ShowIfSupported(vm, new NlDokladAddItemView(vm));
        }

        public async Task PushProtokolyAsync()
        {
            ProtokolyViewModel vm = new();
            await ShowIfSupported(vm, new ProtokolyView(vm));
        }

        /// <summary>
        /// With no existing protocol, the view comes from GetDefaultProtokolView, which currently
        /// always returns the 2022 layout.
        /// </summary>
        public async Task PushProtokolAsync(Action<Prot> finishedCallback)
        {
            ProtokolViewModel vm = new(finishedCallback);
            BaseView<ProtokolViewModel> view = GetDefaultProtokolView(vm);
            await ShowIfSupported(vm, view);
        }

        /// <summary>
        /// The layout is chosen from prot.Version, so an existing protocol opens in the view
        /// matching the format it was stored with.
        /// </summary>
        public async Task PushProtokolAsync(Action<Prot> finishedCallback, Prot prot)
        {
            ProtokolViewModel vm = new(finishedCallback, prot);
            BaseView<ProtokolViewModel> view = GetProtokolView(vm, prot);
            await ShowIfSupported(vm, view);
        }
        private BaseView<ProtokolViewModel> GetDefaultProtokolView(ProtokolViewModel model)
            => new Protokol2022View(model);
        /// <summary>
        /// Selection traced: Version "2012" gives Protokol2012View; "PCR1" and "SOD1" give
        /// Protokol2022View. Any other value, including a null string, falls to the discard arm and
        /// so also yields Protokol2022View. A null prot throws here, before any window is created.
        /// </summary>
        private BaseView<ProtokolViewModel> GetProtokolView(ProtokolViewModel model, Prot prot)
            => prot.Version switch
            {
                "2012" => new Protokol2012View(model),
                "PCR1" => new Protokol2022View(model),
                "SOD1" => new Protokol2022View(model),
                _ => GetDefaultProtokolView(model)
            };

        public async Task PushChecklistsAsync()
        {
            ChecklistsViewModel vm = new();
            await ShowIfSupported(vm, new ChecklistsView(vm));
        }

        /// <summary>
        /// The Chl overload forwards an existing checklist together with the async callback; the
        /// other passes only the callback.
        /// </summary>
        public async Task PushChecklistAsync(Chl chl, Func<Task> asyncCallback)
        {
            ChecklistViewModel vm = new(chl, asyncCallback);
            await ShowIfSupported(vm, new ChecklistView(vm));
        }

        public async Task PushChecklistAsync(Func<Task> asyncCallback)
        {
            ChecklistViewModel vm = new(asyncCallback);
            await ShowIfSupported(vm, new ChecklistView(vm));
        }

        /// <summary>
        /// Both delegates are stored in ChecklistAddViewModel; when they run is decided there, not
        /// by this service.
        /// </summary>
        public async Task PushChecklistAddAsync(IEnumerable<ChecklistItemDto> items, Action<IEnumerable<ChecklistItemDto>> reloadItemsInParentCallback, Action updatePocetSumAction)
        {
            ChecklistAddViewModel vm = new(items, reloadItemsInParentCallback, updatePocetSumAction);
            await ShowIfSupported(vm, new ChecklistAddView(vm));
        }

        public async Task PushOznVozAsync(List<OznVozDto> items)
        {
            OznVozViewModel vm = new(items);
            await ShowIfSupported(vm, new OznVozView(vm));
        }

        public async Task PushNlDokladAddExistingAsync(DecryptableZenrenex matter)
        {
            NlDokladAddExistingViewModel vm = new(matter);
            await ShowIfSupported(vm, new NlDokladAddExistingView(vm));
        }

        public async Task PushNlDokladAddEntryAsync(NlItems nlItems)
        {
            NlDokladAddEntryViewModel vm = new(nlItems);
            await ShowIfSupported(vm, new NlDokladAddEntryView(vm));
        }

        /// <summary>
        /// Settings, restore, restore report, about and activation all use ShowModalIfSupported, so
        /// their tasks complete only after the dialog closes. A caller awaiting PushRestore, for
        /// example, resumes once the restore window is gone.
        /// </summary>
        public async Task PushSettings()
        {
            SettingsViewModel vm = new();
            await ShowModalIfSupported(vm, new SettingsView(vm));
        }

        public async Task PushRestore(Backup backup)
        {
            RestoreViewModel vm = new(backup);
            await ShowModalIfSupported(vm, new RestoreView(vm));
        }

        public async Task PushRestoreReport(RestoreReport report)
        {
            RestoreReportViewModel vm = new(report);
            await ShowModalIfSupported(vm, new RestoreReportView(vm));
        }

        public async Task PushAbout()
        {
            AboutViewModel vm = new();
            await ShowModalIfSupported(vm, new AboutView(vm));
        }

        public async Task PushActivation()
        {
            ActivationViewModel vm = new();
            await ShowModalIfSupported(vm, new ActivationView(vm));
        }

        /// <summary>
        /// Matter notes open non-modally; the overload with newNote forwards that string to
        /// MatterNotesViewModel.
        /// </summary>
        public async Task PushMatterNotes()
        {
            MatterNotesViewModel vm = new();
            await ShowIfSupported(vm, new MatterNotesView(vm));
        }

        public async Task PushMatterNotes(string newNote)
        {
            MatterNotesViewModel vm = new(newNote);
            await ShowIfSupported(vm, new MatterNotesView(vm));
        }

        /// <summary>
        /// The DevExpress report object is passed unchanged to ReportViewModel, which is shown
        /// non-modally like most other screens.
        /// </summary>
        public async Task PushReportViewAsync(DevExpress.XtraReports.UI.XtraReport report)
        {
            ReportViewModel vm = new(report);
            await ShowIfSupported(vm, new ReportView(vm));
        }

        /// <summary>
        /// Completes synchronously in both branches, so awaiting it never yields. Only the first
        /// window whose DataContext is this exact view model is closed. If no such window is open,
        /// for example because it was already closed, nothing happens and no error is raised.
        /// </summary>
        public Task PopAsync<TViewModel>(TViewModel viewModel) where TViewModel : BaseViewModel
        {
            // DataContext is typed as object, so == here compares references. A different view
            // model instance with equal contents does not match.
            var targetWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault(a => a.DataContext == viewModel);
            if (targetWindow is null)
                return Task.CompletedTask;
            targetWindow.Close();
            return Task.CompletedTask;
        }
        #endregion
    }
}
