/*
 * Navigation contract for the app's pages: typed push methods open pages, and PopAsync closes one,
 * identified by its view model. Editing pages for addresses, documents, protocols, checklists and
 * accident reports take callbacks that receive the finished item or signal completion. The pushed
 * task itself therefore carries no result.
 */
using Logic.Features.Backup;
using Logic.Features.Licensing;
using Logic.Features.Licensing.Abstractions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Logic.Services.Abstractions
{
    /// <summary>
    /// There is one push method per page. Most pages take the ZenrenexVersion, often LanguageCode too,
    /// and overloads differ by an extra key choosing the item to open.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Takes the view model of the page to remove; the constraint limits it to BaseViewModel
        /// types.
        /// </summary>
        Task PopAsync<TViewModel>(TViewModel viewModel)
            where TViewModel : BaseViewModel;

        Task PushMainAsync(ZenrenexVersion version, LanguageCode lang);
        /// <summary>
        /// latkaId selects the item to show on the main page, whereas the other overload opens it
        /// without one.
        /// </summary>
        Task PushMainAsync(ZenrenexVersion version, LanguageCode lang, string latkaId);

        Task PushPredpisyAsync(ZenrenexVersion version, LanguageCode lang);
        Task PushPredpisyAsync(ZenrenexVersion version, LanguageCode lang, string predpis);

        Task PushMdAsync(ZenrenexVersion version);
        Task PushMdAsync(ZenrenexVersion version, string md);

        Task PushErgAsync(ZenrenexVersion version);
        Task PushErgAsync(ZenrenexVersion version, string erg);

        Task PushObalyAsync(ZenrenexVersion version);
        Task PushObalyAsync(ZenrenexVersion version, string obal);

        Task PushPrevodnikAsync(ZenrenexVersion version, LanguageCode lang);
        Task PushPrevodnikAsync(ZenrenexVersion version, LanguageCode lang, string odpad);

        /// <summary>
        /// The argument order differs here, with LanguageCode placed before ZenrenexVersion, unlike
        /// most pushes.
        /// </summary>
        Task PushSynonymAsync(LanguageCode lang, ZenrenexVersion version, string un);

        /// <summary>
        /// Takes both an id string and a UN string, in that order after the language.
        /// </summary>
        Task PushOmezMnozAsync(ZenrenexVersion version, LanguageCode lang, string id, string un);

        /// <summary>
        /// Five overloads of the basic HTML view. The last takes a BasicHtmlOptions object, and the
        /// others pass allowShowChanges plus, optionally, addLinks and a list of CSS file names.
        /// </summary>
        Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges, bool addLinks);
        Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges, bool addLinks, List<string> cssFileNames);
        Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges);
        Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges, List<string> cssFileNames);
        Task PushBasicHtmlViewAsync(string content, string title, BasicHtmlOptions options);

        /// <summary>
        /// This push and PushNahZapisViewAsync take the same arguments: a version, a list of image
        /// DTOs and the first matter.
        /// </summary>
        Task PushSpolNaklViewAsync(ZenrenexVersion version, List<ZenrenexImageDto> znacky, DecryptableZenrenex firstMatter);

        Task PushNahZapisViewAsync(ZenrenexVersion version, List<ZenrenexImageDto> znacky, DecryptableZenrenex firstMatter);

        Task PushStandardKapalinaViewAsync(ZenrenexVersion version, string un);

        Task PushTypCistVozViewAsync(ZenrenexVersion version, LanguageCode lang, string code);
        
        Task PushKcViewAsync(ZenrenexVersion version, LanguageCode lang, string code);

        Task PushZkusTlakViewAsync(ZenrenexVersion version, LanguageCode lang, string un);
        /// <summary>
        /// Two overloads take an async or a synchronous callback for the selected matter.
        /// closeSearchWhenMatterSelected is optional and nullable, and
        /// PlatformConfig.CloseSearchWhenMatterSelected holds a platform-wide flag of the same
        /// name.
        /// </summary>
        Task PushSearchViewAsync(Func<DecryptableZenrenex, Task> matterSelectedAsyncCallback, bool? closeSearchWhenMatterSelected = null);
        Task PushSearchViewAsync(Action<DecryptableZenrenex> matterSelectedCallback, bool? closeSearchWhenMatterSelected = null);

        Task PushClassTreeViewAsync(ZenrenexVersion version, bool hp, string classId);
        Task PushPozNaKonstAsync(ZenrenexVersion version);
        /// <summary>
        /// Pushes the latky by the definition (UN) page onto the navigation stack
        /// </summary>
        /// <param name="version">The <see cref="ZenrenexVersion"/> for the view</param>
        /// <param name="lang">The <see cref="LanguageCode"/> for the view</param>
        /// <param name="changeCodeEnabled">The changeCodeEnabled parameter determines if the user can change the definition (UN)</param>
        /// <returns>A task</returns>
        Task PushPokProPremCistAsync(ZenrenexVersion version, LanguageCode lang, int code, bool changeCodeEnabled);
        /// <summary>
        /// Pushes the latky by the definition (UN) page onto the navigation stack
        /// </summary>
        /// <param name="version">The <see cref="ZenrenexVersion"/> for the view</param>
        /// <param name="lang">The <see cref="LanguageCode"/> for the view</param>
        /// <param name="un">The definition (UN) to display</param>
        /// <param name="changeCodeEnabled">The changeCodeEnabled parameter determines if the user can change the definition (UN)</param>
        /// <returns>A task</returns>
        Task PushPokProPremCistAsync(ZenrenexVersion version, LanguageCode lang, int code, string un, bool m, bool changeCodeEnabled);

        /// <summary>
        /// Opens a page for a given list of KcMatterDto items rather than for a code.
        /// </summary>
        Task PushKcLatkyAsync(
            ZenrenexVersion version, 
            LanguageCode lang, 
            List<KcMatterDto> matters);

        /// <summary>
        /// Three overloads: empty, or preloaded with NlItems or with ChlItems. Because the two
        /// IEnumerable parameters differ only in element type, passing a null literal is ambiguous
        /// and needs a cast to pick one.
        /// </summary>
        Task PushPodlimitAsync(LanguageCode lang);
        Task PushPodlimitAsync(LanguageCode lang, IEnumerable<Data.Models.NlItems> nlItemsToLoad);
        Task PushPodlimitAsync(LanguageCode lang, IEnumerable<Data.Models.ChlItems> chlItemsToLoad);

        Task PushNlAdresyAsync();
        Task PushNlAdresaAsync(Action<Data.Models.NlAdresy> finishedCallback);
        /// <summary>
        /// Besides the callback that receives an NlAdresy, this overload takes an existing address.
        /// </summary>
        Task PushNlAdresaAsync(Action<Data.Models.NlAdresy> finishedCallback, Data.Models.NlAdresy address);

        Task PushNlDokladyAsync();
        /// <summary>
        /// The callback here is a plain Action, so it reports completion but carries no document;
        /// the second overload adds an existing Nl.
        /// </summary>
        Task PushNlDokladAsync(Action finishedCallback);
        Task PushNlDokladAsync(Action finishedCallback, Data.Models.Nl doklad);

        /// <summary>
        /// The result comes back through returnResultAction as an NlItemsWithMatterDto; the shorter
        /// overload omits nlItemsId.
        /// </summary>
        Task PushNlDokladAddItemAsync(Action<NlItemsWithMatterDto> returnResultAction, int nlId, int nlItemsId);
        Task PushNlDokladAddItemAsync(Action<NlItemsWithMatterDto> returnResultAction, int nlId);

        Task PushProtokolyAsync();
        Task PushProtokolAsync(Action<Data.Models.Prot> finishedCallback);
        Task PushProtokolAsync(Action<Data.Models.Prot> finishedCallback, Data.Models.Prot prot);
        Task PushChecklistsAsync();
        /// <summary>
        /// Checklist pushes take an async Func&lt;Task&gt; callback, unlike the Action callbacks of
        /// the other editors.
        /// </summary>
        Task PushChecklistAsync(Data.Models.Chl chl, Func<Task> asyncCallback);
        Task PushChecklistAsync(Func<Task> asyncCallback);
        /// <summary>
        /// Takes the current items and two callbacks: one receives the updated item sequence, and
        /// the other is an Action with no arguments.
        /// </summary>
        Task PushChecklistAddAsync(IEnumerable<ChecklistItemDto> items, Action<IEnumerable<ChecklistItemDto>> reloadItemsInParentCallback, Action updatePocetSumAction);

        Task PushOznVozAsync(List<OznVozDto> items);

        Task PushNlDokladAddExistingAsync(DecryptableZenrenex matter);

        Task PushNlDokladAddEntryAsync(Data.Models.NlItems nlItems);

        Task PushAccidentReportsAsync();
        /// <summary>
        /// Follows the same pattern as the document pushes: a plain Action callback, optionally
        /// with an existing Zon.
        /// </summary>
        Task PushAccidentReportAsync(Action finishedCallback);
        Task PushAccidentReportAsync(Action finishedCallback, Data.Models.Zon zon);

        Task PushSettings();

        /// <summary>
        /// Takes a Backup, the type IJsonBackupService.LoadBackupAsync returns; PushRestoreReport
        /// takes the RestoreReport type that RestoreAsync returns.
        /// </summary>
        Task PushRestore(Backup backup);
        Task PushRestoreReport(RestoreReport report);

        Task PushActivation();
        Task PushAbout();

        Task PushMatterNotes();
        /// <summary>
        /// This overload passes a note text on to the notes page.
        /// </summary>
        Task PushMatterNotes(string newNote);

        /// <summary>
        /// Takes a DevExpress XtraReport, the same type that IPrintPreviewer.Preview accepts.
        /// </summary>
        Task PushReportViewAsync(DevExpress.XtraReports.UI.XtraReport report);
    }
}
