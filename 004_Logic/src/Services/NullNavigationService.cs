/*
 * Implements INavigationService with members that each just return an already completed task: no
 * view is shown, no argument is read and no callback passed in is ever invoked. Awaiting any
 * member finishes at once, so code that navigates through this service goes straight on without
 * waiting for user input or a result. Nothing is stored, so there is no shared state and no call
 * order to keep; PopAsync does not need a prior push.
 */
using Data.Models;
using DevExpress.XtraReports.UI;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Services.Abstractions;
using Logic.ViewModels;

namespace Logic.Services;

public class NullNavigationService : INavigationService
{
    #region BasicHtml
    /// <summary>
    /// Nothing is rendered, so empty or null content and title have no effect.
    /// </summary>
    public Task PushBasicHtmlViewAsync(string content, string title, bool allowShowChanges)
    {
        return Task.CompletedTask;
    }
    /// <summary>
    /// The overloads differ only in the arguments they accept; each returns the same finished task,
    /// so picking one changes nothing here.
    /// </summary>
    public Task PushBasicHtmlViewAsync(
        string content,
        string title,
        bool allowShowChanges,
        bool addLinks,
        List<string> cssFileNames
    )
    {
        return Task.CompletedTask;
    }

    public Task PushBasicHtmlViewAsync(
        string content,
        string title,
        bool allowShowChanges,
        bool addLinks
    )
    {
        return Task.CompletedTask;
    }

    public Task PushBasicHtmlViewAsync(
        string content,
        string title,
        bool allowShowChanges,
        List<string> cssFileNames
    )
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// options is never read, so a null BasicHtmlOptions is accepted.
    /// </summary>
    public Task PushBasicHtmlViewAsync(string content, string title, BasicHtmlOptions options)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Checklists
    public Task PushChecklistsAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// asyncCallback is never awaited or called, so any work a caller puts in it never runs.
    /// </summary>
    public Task PushChecklistAsync(Chl chl, Func<Task> asyncCallback)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Neither reloadItemsInParentCallback nor updatePocetSumAction runs, so a parent waiting on
    /// them keeps its current items and totals.
    /// </summary>
    public Task PushChecklistAddAsync(
        IEnumerable<ChecklistItemDto> items,
        Action<IEnumerable<ChecklistItemDto>> reloadItemsInParentCallback,
        Action updatePocetSumAction
    )
    {
        return Task.CompletedTask;
    }

    public Task PushChecklistAsync(Func<Task> asyncCallback)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Class tree
    /// <summary>
    /// All three arguments are ignored, including classId, so no value is checked.
    /// </summary>
    public Task PushClassTreeViewAsync(ZenrenexVersion version, bool hp, string classId)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Erg
    public Task PushErgAsync(ZenrenexVersion version)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Passing a specific erg gives the same outcome as the overload without one.
    /// </summary>
    public Task PushErgAsync(ZenrenexVersion version, string erg)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Kc
    /// <summary>
    /// matters is neither enumerated nor kept, so the caller still owns the list and may change it
    /// afterwards.
    /// </summary>
    public Task PushKcLatkyAsync(ZenrenexVersion version, LanguageCode lang, List<KcMatterDto> matters)
    {
        return Task.CompletedTask;
    }

    public Task PushKcViewAsync(ZenrenexVersion version, LanguageCode lang, string code)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region

    public Task PushMainAsync(ZenrenexVersion version, LanguageCode lang)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// latkaId is ignored, so this behaves exactly like the two-argument overload.
    /// </summary>
    public Task PushMainAsync(ZenrenexVersion version, LanguageCode lang, string latkaId)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Md
    public Task PushMdAsync(ZenrenexVersion version)
    {
        return Task.CompletedTask;
    }

    public Task PushMdAsync(ZenrenexVersion version, string md)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Address List
    /// <summary>
    /// finishedCallback is never called, so no NlAdresy ever comes back to the caller.
    /// </summary>
    public Task PushNlAdresaAsync(Action<NlAdresy> finishedCallback)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The address passed in is neither read nor changed.
    /// </summary>
    public Task PushNlAdresaAsync(Action<NlAdresy> finishedCallback, NlAdresy address)
    {
        return Task.CompletedTask;
    }

    public Task PushNlAdresyAsync()
    {
        return Task.CompletedTask;
    }
    #endregion

    #region NL DOKLAD
    public Task PushNlDokladAddEntryAsync(NlItems nlItems)
    {
        return Task.CompletedTask;
    }

    public Task PushNlDokladAddExistingAsync(DecryptableZenrenex matter)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// returnResultAction never receives an NlItemsWithMatterDto, and nlId and nlItemsId are not
    /// validated.
    /// </summary>
    public Task PushNlDokladAddItemAsync(
        Action<NlItemsWithMatterDto> returnResultAction,
        int nlId,
        int nlItemsId
    )
    {
        return Task.CompletedTask;
    }

    public Task PushNlDokladAddItemAsync(Action<NlItemsWithMatterDto> returnResultAction, int nlId)
    {
        return Task.CompletedTask;
    }

    public Task PushNlDokladAsync(Action finishedCallback)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// doklad is left as passed in, and finishedCallback does not run.
    /// </summary>
    public Task PushNlDokladAsync(Action finishedCallback, Nl doklad)
    {
        return Task.CompletedTask;
    }

    public Task PushNlDokladyAsync()
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Packages
    public Task PushObalyAsync(ZenrenexVersion version)
    {
        return Task.CompletedTask;
    }

    public Task PushObalyAsync(ZenrenexVersion version, string obal)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Prevodnik
    public Task PushPrevodnikAsync(ZenrenexVersion version, LanguageCode lang)
    {
        return Task.CompletedTask;
    }

    public Task PushPrevodnikAsync(ZenrenexVersion version, LanguageCode lang, string odpad)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Omezene mnozstvi
    /// <summary>
    /// id and un are not checked, so empty or null values pass without error.
    /// </summary>
    public Task PushOmezMnozAsync(ZenrenexVersion version, LanguageCode lang, string id, string un)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Oznaceni voznidel
    public Task PushOznVozAsync(List<OznVozDto> items)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Podlimit
    public Task PushPodlimitAsync(LanguageCode lang)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The item sequences are never enumerated, so a deferred query passed here never executes.
    /// </summary>
    public Task PushPodlimitAsync(LanguageCode lang, IEnumerable<NlItems> nlItemsToLoad)
    {
        return Task.CompletedTask;
    }

    public Task PushPodlimitAsync(LanguageCode lang, IEnumerable<ChlItems> chlItemsToLoad)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Pok Pro Prem Cist

    public Task PushPokProPremCistAsync(
        ZenrenexVersion version,
        LanguageCode lang,
        int code,
        bool changeCodeEnabled
    )
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// changeCodeEnabled and m have no effect, since nothing is displayed.
    /// </summary>
    public Task PushPokProPremCistAsync(
        ZenrenexVersion version,
        LanguageCode lang,
        int code,
        string un,
        bool m,
        bool changeCodeEnabled
    )
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Poznamky na konstrukcich
    public Task PushPozNaKonstAsync(ZenrenexVersion version)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Predpisy
    public Task PushPredpisyAsync(ZenrenexVersion version, LanguageCode lang)
    {
        return Task.CompletedTask;
    }

    public Task PushPredpisyAsync(ZenrenexVersion version, LanguageCode lang, string predpis)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Protokoly
    public Task PushProtokolAsync(Action<Prot> finishedCallback)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// finishedCallback never gets a Prot, so an edited or new protocol is never returned.
    /// </summary>
    public Task PushProtokolAsync(Action<Prot> finishedCallback, Prot prot)
    {
        return Task.CompletedTask;
    }

    public Task PushProtokolyAsync()
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Search
    /// <summary>
    /// matterSelectedCallback never runs, so no DecryptableZenrenex is selected through this service,
    /// and closeSearchWhenMatterSelected has no effect.
    /// </summary>
    public Task PushSearchViewAsync(
        Func<DecryptableZenrenex, Task> matterSelectedCallback,
        bool? closeSearchWhenMatterSelected = null
    )
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Settings
    public Task PushSettings()
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Backup + Restore
    /// <summary>
    /// Nothing is done with backup; no restore runs and no report follows.
    /// </summary>
    public Task PushRestore(Features.Backup.Backup backup)
    {
        return Task.CompletedTask;
    }

    public Task PushRestoreReport(Features.Backup.RestoreReport report)
    {
        return Task.CompletedTask;
    }

    public Task PushActivation()
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Spolecna Nakladka
    /// <summary>
    /// Neither znacky nor firstMatter is read, so null values are accepted.
    /// </summary>
    public Task PushSpolNaklViewAsync(
        ZenrenexVersion version,
        List<ZenrenexImageDto> znacky,
        DecryptableZenrenex firstMatter
    )
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Nahlizeci Zapisy
    public Task PushNahZapisViewAsync(
        ZenrenexVersion version,
        List<ZenrenexImageDto> znacky,
        DecryptableZenrenex firstMatter
    )
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Standardni Kapaliny
    public Task PushStandardKapalinaViewAsync(ZenrenexVersion version, string un)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Synonyma
    public Task PushSynonymAsync(LanguageCode lang, ZenrenexVersion version, string un)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Typicke Vozidla z cisteni
    public Task PushTypCistVozViewAsync(ZenrenexVersion version, LanguageCode lang, string code)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Zkusebni Tlaky
    public Task PushZkusTlakViewAsync(ZenrenexVersion version, LanguageCode lang, string un)
    {
        return Task.CompletedTask;
    }
    #endregion

    #region Accident Reports
    public Task PushAccidentReportsAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// finishedCallback is never invoked, so a caller refreshing its list there will not refresh.
    /// </summary>
    public Task PushAccidentReportAsync(Action finishedCallback)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// zon is left unchanged and finishedCallback does not run.
    /// </summary>
    public Task PushAccidentReportAsync(Action finishedCallback, Zon zon)
    {
        return Task.CompletedTask;
    }
    #endregion

    public Task PushAbout()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Nothing was pushed, so nothing is removed; the view model is not read or disposed.
    /// </summary>
    public Task PopAsync<TViewModel>(TViewModel viewModel)
        where TViewModel : BaseViewModel
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The Action-based overload behaves like the Func one: the callback never runs and the close
    /// flag has no effect.
    /// </summary>
    public Task PushSearchViewAsync(
        Action<DecryptableZenrenex> matterSelectedCallback,
        bool? closeSearchWhenMatterSelected = null
    )
    {
        return Task.CompletedTask;
    }

    public Task PushMatterNotes()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// newNote is not stored anywhere.
    /// </summary>
    public Task PushMatterNotes(string newNote)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The report is neither shown nor disposed, so the caller keeps ownership of the XtraReport.
    /// </summary>
    public Task PushReportViewAsync(XtraReport report)
    {
        return Task.CompletedTask;
    }
}
