using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.Config;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Logic.ViewModels;
public partial class ObalyViewModel : BaseViewModel
{
    private readonly Microsoft.Extensions.Logging.ILogger<ObalyViewModel> _logger;
    private readonly LanguageCode _lang;
    private readonly RuleType _ruleType;
    private readonly Services.Abstractions.ICommunicator<CommunicatorMessage> _communicator;
    private readonly string _requestedObalNameToLoad;

    [ObservableProperty]
    private ObalDto _currentObal;

    /// <summary>
    /// HMTL code for preview
    /// </summary>
    [ObservableProperty]
    private string _content;


    /// <summary>
    /// Item method to search for text
    /// </summary>
    public HierarchySearcher<ObalDto> Searcher { get; set; }

    /// <summary>
    /// Control for changing versions
    /// </summary>
    public Versioner<ZenrenexVersion> Versioner { get; set; }

    /// <summary>
    /// To navigate back and forward in hilerarchy
    /// </summary>
    public History<ObalDto> History { get; set; }

    /// <summary>
    /// Command to load some item for preview
    /// </summary>
    public ICommand LoadItemCommand => new AsyncRelayCommand<ObalDto>(LoadItemContentNotFromHistoryAndBeBusyAsync);

    /// <summary>
    /// Request to load item with specific name
    /// </summary>
    /// <param name="version"></param>
    /// <param name="requestedObalNameToLoad"></param>
    public ObalyViewModel(ZenrenexVersion version, string requestedObalNameToLoad) : this(version) => _requestedObalNameToLoad = requestedObalNameToLoad;

    public ObalyViewModel(ZenrenexVersion version)
    {
        // Busy stays set from construction until InitializeAsync finishes, so version changes and
        // link requests made before the first load are ignored.
        IsBusy = true;

        _logger = DI.GetLogger<ObalyViewModel>();
        _lang = CurrentLanguage;
        _ruleType = StaticConfig.Rule;
        _communicator = CommunicatorService;

        SetupVersioner(version);
        SetupHistory();
        SetupSearcher();

        SetupCommunicator();
    }

    public override async Task InitializeAsync()
    {
        await ReloadItemsAsync(_requestedObalNameToLoad);

        IsBusy = false;
    }

    /// <summary>
    /// Initializes searcher, that uses SearchInHierarchyAsync to filter our all values
    /// </summary>
    private void SetupSearcher()
    {
        Searcher = new HierarchySearcher<ObalDto>(SearchInHierarchyAsync, nameof(ObalDto.Children));
    }

    /// <summary>
    /// We send messages to other VM that we want to load provided Name. e.g. Customs Browser
    /// </summary>
    private void SetupCommunicator()
    {
        _communicator.RecieveMessage += async (_, args) =>
        {
            // Only Obal messages with non-empty text are handled here. Other browsers are
            // addressed by their own types.
            if (args?.Type == BrowserLinkType.Obal)
            {
                if (!string.IsNullOrEmpty(args?.Text))
                {
                    if (!string.IsNullOrEmpty(args?.Text))
                    {
                        // excludeHidden is false, so entries requested by another browser open
                        // without the free-edition alert.
                        await LoadItemByName(args?.Text, false);
                    }
                }
            }
        };
    }

    /// <summary>
    /// History is used to navigate back/forward. We send item back and check items IsBusy, to not do heavy work twice
    /// </summary>
    private void SetupHistory()
    {
        History = new History<ObalDto>(async obal =>
        {
            // A request arriving while busy is dropped, not queued, so quick repeated back/forward
            // clicks can skip steps.
            if (IsBusy) { return; }

            IsBusy = true;

            await LoadItemContent(obal, true, false);

            IsBusy = false;
        });
    }

    /// <summary>
    /// Versioner is a register that holds only Versions that are available (in db)
    /// Versiones selection triggers ReloadAsync, which re-renders items based on selected version
    /// </summary>
    /// <param name="version"></param>
    private void SetupVersioner(ZenrenexVersion version)
    {
        var versions = GetAvailableVersions();
        Versioner = new(version, versions);
        Versioner.CurrentVersionChanged += async (s, e) =>
        {
            // A version change made while a load is running is ignored, and the items stay those
            // of the earlier version.
            if (IsBusy) { return; }

            IsBusy = true;
            await ReloadItemsAsync();
            IsBusy = false;
        };
    }

    private List<ZenrenexVersion> GetAvailableVersions()
    {
        var result = new List<ZenrenexVersion>();

        using (var db = DbHelper.GetContext())
        {
            foreach (var version in ZenrenexVersion.AllVersions)
            {
                // This runs one query per known version. Versions with no Obaly rows are not
                // offered.
                if (db.Obaly.Any(a => a.Version == version.Code))
                {
                    result.Add(version);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// PackageSearcher list has ClickableButton, this one doesn't. Only side bar buttons have this one
    /// </summary>
    /// <param name="obal"></param>
    /// <returns></returns>
    private async Task LoadItemContentNotFromHistoryAndBeBusyAsync(ObalDto obal)
    {
        if (IsBusy) { return; }

        IsBusy = true;

        await LoadItemContent(obal, false, true);

        IsBusy = false;
    }

    /// <summary>
    /// Adressy are clickable in text. Once they are clicked, we check what they contain
    /// </summary>
    /// <param name="linkClicked"></param>
    /// <returns></returns>
    [RelayCommand]
    public async Task LinkClickAsync(string linkClicked)
    {
        var linkType = Common.GetBrowserLinkType(linkClicked);

        switch (linkType)
        {
            // Chapter and substance links go to the other browsers, carrying the current version
            // and language.
            case BrowserLinkType.Kapitola:
            case BrowserLinkType.Latka:
                await _communicator.SendMessage(new CommunicatorMessage(linkType, Versioner.CurrentVersion, _lang, linkClicked));
                break;

            case BrowserLinkType.Obal:
                if (!string.IsNullOrEmpty(linkClicked))
                {
                    // Links clicked inside the text pass excludeHidden true, so hidden entries
                    // show the alert instead.
                    await LoadItemByName(linkClicked, true);
                }
                break;
            case BrowserLinkType.Invalid:
                // An invalid link is only logged, and the view stays as it is.
                _logger.LogError("Link {Url} is invalid", linkClicked);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Switches to other service
    /// </summary>
    /// <returns></returns>
    [RelayCommand]
    private async Task HomeAsync()
    {
        if (IsBusy) { return; }

        IsBusy = true;

        await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Latka, Versioner.CurrentVersion, _lang, null, true));

        IsBusy = false;
    }

    /// <summary>
    /// External services from different VM may check out this method. We try to find item based on name from searcher and then load it
    /// </summary>
    /// <param name="name"></param>
    /// <param name="excludeHidden"></param>
    /// <returns></returns>
    private async Task LoadItemByName(string name, bool excludeHidden)
    {
        // A name request made while busy is dropped. If no item matches, the view is left
        // unchanged.
        if (IsBusy) { return; }

        IsBusy = true;

        var item = await FindItemByName(name);
        if (item != null)
        {
            await LoadItemContent(item, false, excludeHidden);
        }

        IsBusy = false;
    }

    internal async Task<ObalDto> FindItemByName(string name)
    {
        // The tree walk runs off the calling thread.
        return await Task.Run(() =>
        {
            ObalDto item = null;
            foreach (var root in Searcher.Items)
            {
                for (int i = 0; i < root.Children.Count; i++)
                {
                    ObalDto activeItem = root.Children[i];

                    // The name is used as a case-insensitive regex pattern matched anywhere in the
                    // child name, and the first child in tree order wins. For example, "1A" also
                    // matches "21A2" if that comes first. Only the direct children of each root
                    // are searched.
                    if (Regex.IsMatch(activeItem.Name, name, RegexOptions.IgnoreCase))
                    {
                        item = activeItem;
                        break;
                    }
                }
                if (item != null)
                {
                    break;
                }
            }
            return item;
        });
    }

    /// <summary>
    /// Triggered from VM load event and Versioner change event
    /// </summary>
    /// <param name="requestedObalNameToLoad">If user has triggered this VM from Browser( prefilled search field), we want to load just selected name</param>
    /// <returns></returns>
    internal async Task ReloadItemsAsync(string requestedObalNameToLoad = null)
    {
        // Both are cleared first so entries from the previous version cannot be navigated to or
        // searched.
        History.Clear();
        Searcher.Clear();

        // The shown name is captured before Content is cleared. After a version change the same
        // code is reselected in the new data, and it takes precedence over
        // requestedObalNameToLoad.
        var lastLoadedName = CurrentObal?.Name;
        Content = null; // To fix that record selector will "jump" into model row and it will not get back. It has been selected but no content loaded
        await Task.Run(async () =>
        {
            var allCases = GetAllCases(_lang);
            // The items are the shared Constants lists, so HTML rendered for another version is dropped.
            allCases.SelectMany(a => a.Children).ToList().ForEach(a => a.HtmlCode = null);

            // Free version shows only the records named "0", all others are hidden
            if (StaticConfig.Version == PellaToVersion.Demo)
            {
                foreach (var item in allCases)
                {
                    if (item.Name == "0")
                    {
                        item.IsHidden = false;
                    }
                    else
                    {
                        item.IsHidden = true;
                    }

                    foreach (var children in item.Children)
                    {
                        children.IsHidden = item.IsHidden;
                    }
                }
            }

            foreach (var item in allCases)
            {
                Searcher.Items.Add(item);
            }

            // Nothing is loaded unless the first root has at least one child.
            if (Searcher.Items.Count > 0 && Searcher.Items[0].Children.Count > 0)
            {
                ObalDto cases = null;
                if (lastLoadedName != null)
                {
                    cases = await FindItemByName(lastLoadedName);
                }
                else if (requestedObalNameToLoad != null)
                {
                    cases = await FindItemByName(requestedObalNameToLoad);
                }

                if (cases == null)
                {
                    // If no name was requested or none matched, the first child of the first root
                    // is shown.
                    cases = Searcher.Items[0]?.Children[0];
                }

                if (cases != null)
                {
                    // excludeHidden is false here, so the automatic first selection is displayed
                    // even when the free edition marks it hidden.
                    await LoadItemContent(cases, false, false);
                }
            }
        });
    }

    /// <summary>
    /// Loads item with specified name from database
    /// </summary>
    /// <param name="item"></param>
    /// <param name="triggeredFromHistory"></param>
    /// <param name="excludeHidden"></param>
    /// <returns></returns>
    internal async Task LoadItemContent(ObalDto item, bool triggeredFromHistory, bool excludeHidden)
    {
        // Only value items have content. Selecting a group node changes nothing.
        if (!item.IsValue) { return; }

        // A hidden item is blocked only when it is not already the displayed one, so re-selecting
        // the entry currently on screen never raises the free-edition alert.
        if (excludeHidden && item.IsHidden && CurrentObal != item)
        {
            await AlertsService.DisplayAlert(Gen.demo_informationNotAvailableTitle, Gen.demo_informationNotAvailableText, Gen.common_ok);
            return;
        }

        // The rendered HTML is kept on the item until the tree is reloaded. Later views and
        // searches reuse it.
        if (string.IsNullOrEmpty(item.HtmlCode))
        {
            item.HtmlCode = await CreateItemHtml(item, Versioner.CurrentVersion, _lang, _ruleType);
        }

        Content = item.HtmlCode;
        CurrentObal = item;

        if (!triggeredFromHistory)
        {
            // Items reached through back/forward are not pushed again, otherwise navigating would
            // rewrite the history being walked.
            History.Add(item);
        }
    }

    /// <summary>
    /// In case HtmlCode is already rendered, we use it for searching in it as well
    /// </summary>
    /// <param name="item"></param>
    /// <param name="filter"></param>
    /// <returns></returns>
    private async Task<bool> SearchInHierarchyAsync(ObalDto item, string filter)
    {
        // Non-value nodes never match by themselves.
        if (!item.IsValue) { return false; }

        // Searching renders any item not yet rendered, so the first search can build HTML for
        // every value item.
        if (string.IsNullOrEmpty(item.HtmlCode))
        {
            item.HtmlCode = await CreateItemHtml(item, Versioner.CurrentVersion, _lang, _ruleType);
        }

        // The filter is escaped and matched as plain text against both the rendered HTML and the
        // display name. An item whose rendering is empty never matches.
        filter = Regex.Escape(filter);
        return !string.IsNullOrEmpty(item.HtmlCode)
            && 
            (
            Regex.IsMatch(item.HtmlCode, filter, RegexOptions.IgnoreCase)
            || Regex.IsMatch(item.DisplayName, filter, RegexOptions.IgnoreCase)
            );
    }

    /// <summary>
    /// Just gets all values from Database and then makes translation of their content fields from Dictionary
    /// </summary>
    /// <param name="item"></param>
    /// <param name="version"></param>
    /// <param name="langNum"></param>
    /// <param name="ruleType"></param>
    /// <returns></returns>
    private async Task<string> CreateItemHtml(ObalDto item, ZenrenexVersion version, LanguageCode langNum, RuleType ruleType)
    {
        return await Task.Run(async () =>
        {
            string lang = langNum.ToString();
            var model = new ObalyModel();
            using var db = DbHelper.GetContext();
            var obal = await db.Obaly.FirstOrDefaultAsync(a => a.Name == item.Name && a.Version == version.Code);
            if (obal == null)
            {
                return string.Empty;
            }

            // o1 to o4 are single characters of the code name. For example, "1A2" gives o1 "1", o2
            // "A" and o3 "2".
            var o1 = Common.Substring(obal.Name, 0, 1);
            var o2 = Common.Substring(obal.Name, 1, 1);
            var o3 = Common.Substring(obal.Name, 2, 1);
            var o4 = Common.Substring(obal.Name, 3, 1);
            // t1 to t5 are successive '/'-separated words of Desc1 starting from word 2. d1 and d2
            // are words 1 and 2 of Desc2.
            var t1 = Common.StringExtractWord(obal.Desc1, 2, '/');
            var t2 = Common.StringExtractWord(obal.Desc1, 3, '/');
            var t3 = Common.StringExtractWord(obal.Desc1, 4, '/');
            var t4 = Common.StringExtractWord(obal.Desc1, 5, '/');
            var t5 = Common.StringExtractWord(obal.Desc1, 6, '/');
            var d1 = Common.StringExtractWord(obal.Desc2, 1, '/');
            var d2 = Common.StringExtractWord(obal.Desc2, 2, '/');

            // The SUN header line is added only for types O and I, not for V or P.
            if (obal.Type == "O" || obal.Type == "I")
            {
                model.ItemsTop.Add(DbHelper.GetWord(db, "SUN", "obaly", lang));
            }

            if (obal.Type == "O")
            {
                if (!string.IsNullOrEmpty(o1))
                {
                    var temp = DbHelper.GetWord(db, "SPRO" + o1, "obaly", lang);
                    model.ItemsTop.Add($"{o1} - {DbHelper.GetWord(db, "SPRKind", "obaly", lang)} {temp}");
                }
                if (!string.IsNullOrEmpty(o2))
                {
                    var temp = DbHelper.GetWord(db, "SPRO" + o2, "obaly", lang);
                    model.ItemsTop.Add($"{o2} - {DbHelper.GetWord(db, "SPRMat", "obaly", lang)} {temp}");
                }
                if (!string.IsNullOrEmpty(o3) && !string.IsNullOrEmpty(o4))
                {
                    var o1o2 = o1 + o2;
                    var o3o4 = o3 + o4;
                    var sname = "";
                    // The pipes keep a two-character code from matching across two entries.
                    // Without them, "1A1B" would contain "A1".
                    if ("|1A|1B|1N|3A|3B|1H|3H|".Contains(o1o2))
                    {
                        sname = "SPROx" + o3;
                    }
                    else if ("|2C|".Contains(o1o2))
                    {
                        sname = "SPROy" + o3;
                    }
                    else if ("|4C|".Contains(o1o2))
                    {
                        sname = "SPROz" + o3;
                    }
                    else if ("|4H|".Contains(o1o2))
                    {
                        sname = "SPROw" + o3;

                    }
                    else if ("|5L|5H|".Contains(o1o2))
                    {
                        sname = "SPROv" + o3;

                    }
                    else if ("|5M|".Contains(o1o2))
                    {
                        sname = "SPROs" + o3;
                    }
                    else if ("|6H|6P|".Contains(o1o2))
                    {
                        // Only the 6H and 6P groups key the category text by both o3 and o4. The
                        // other groups use o3 alone and ignore o4.
                        sname = "SPROx" + o3o4;
                    }
                    // Kind and material combinations not listed above get no category line.
                    if (!string.IsNullOrEmpty(sname))
                    {
                        model.ItemsTop.Add($"{o3o4} - {DbHelper.GetWord(db, "SPRKat", "obaly", lang)} {DbHelper.GetWord(db, sname, "obaly", lang)}");
                    }
                }
                if (!string.IsNullOrEmpty(t1))
                {
                    var t1_0 = Common.Substring(t1, 0, 1);
                    model.ItemsTop.Add(t1_0 + " - " + DbHelper.GetWord(db, "SPR2" + t1_0, "obaly", lang));
                    var t1_1 = Common.Substring(t1, 1, 10);
                    var t1_1_value = Common.StringToDoubleSafely(t1_1);
                    // A numeric tail of 0 adds no line. Below 10 it gets the SPR2Ydesc text,
                    // otherwise SPR2. For example, t1 "X1.2" gives the tail "1.2", which is below
                    // 10.
                    if (t1_1_value != 0)
                    {
                        if (t1_1_value < 10)
                        {
                            model.ItemsTop.Add(t1_1 + " - " + DbHelper.GetWord(db, "SPR2Ydesc", "obaly", lang));
                        }
                        else
                        {
                            model.ItemsTop.Add(t1_1 + " - " + DbHelper.GetWord(db, "SPR2", "obaly", lang));
                        }
                    }
                }
                if (!string.IsNullOrEmpty(t2))
                {
                    // The single letter "S" has its own text instead of the generic SPR3 label.
                    if (t2 == "S")
                    {
                        model.ItemsTop.Add("S - " + DbHelper.GetWord(db, "SPR3S", "obaly", lang));
                    }
                    else
                    {
                        var temp = Common.Substring(t2, 0, 10);
                        model.ItemsTop.Add(temp + " - " + DbHelper.GetWord(db, "SPR3", "obaly", lang));
                    }
                }
                if (!string.IsNullOrEmpty(t3))
                {
                    var temp = Common.Substring(t3, 0, 10);
                    model.ItemsTop.Add(temp + " - " + DbHelper.GetWord(db, "SPR4", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(d1))
                {
                    var temp = Common.Substring(d1, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRCountry", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(d2))
                {
                    var temp = Common.Substring(d2, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRProd", "obaly", lang));
                }
            }
            else if (obal.Type == "I" || obal.Type == "V")
            {
                model.ItemsTop.Add(obal.Name + " - " + DbHelper.GetWord(db, "SPRI" + obal.Name, "obaly", lang));
                if (!string.IsNullOrEmpty(t1))
                {
                    var temp = Common.Substring(t1, 0, 1);
                    model.ItemsTop.Add(temp + " - " + DbHelper.GetWord(db, "SPR2" + temp, "obaly", lang));
                }
                if (!string.IsNullOrEmpty(t2))
                {
                    var temp = Common.Substring(t2, 0, 10);
                    model.ItemsTop.Add(temp + " - " + DbHelper.GetWord(db, "SPRI13", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(d1))
                {
                    var temp = Common.Substring(d1, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRCountry", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(d2))
                {
                    var temp = Common.Substring(d2, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRProd", "obaly", lang));
                }
                var desc2_3 = Common.StringExtractWord(obal.Desc2, 3, '/');
                if (!string.IsNullOrEmpty(desc2_3))
                {
                    var temp = Common.Substring(desc2_3, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRI23", "obaly", lang));
                }
                var desc2_4 = Common.StringExtractWord(obal.Desc2, 4, '/');
                if (!string.IsNullOrEmpty(desc2_4))
                {
                    var temp = Common.Substring(desc2_4, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRI24", "obaly", lang));
                }
                // This looks at characters 3 and 4 of the fourth Desc2 word and runs even when
                // that word is empty.
                if (Common.Substring(desc2_4, 2, 2) == "HZ")
                {
                    model.ItemsBottom.Add("*" + " - " + DbHelper.GetWord(db, "SPRI*", "obaly", lang));
                }
            }
            else if (obal.Type == "P")
            {
                if (!string.IsNullOrEmpty(o1))
                {
                    model.ItemsTop.Add($"{o1} - {DbHelper.GetWord(db, "SPRPKind", "obaly", lang)} {DbHelper.GetWord(db, "SPRP" + o1, "obaly", lang)}");
                }
                if (!string.IsNullOrEmpty(o2))
                {
                    model.ItemsTop.Add($"{o2} - {DbHelper.GetWord(db, "SPRPMat", "obaly", lang)} {DbHelper.GetWord(db, "SPRP" + o2, "obaly", lang)}");
                }
                if (!string.IsNullOrEmpty(o3))
                {
                    model.ItemsTop.Add($"{o3} - {DbHelper.GetWord(db, "SPRPKat", "obaly", lang)} {DbHelper.GetWord(db, "SPROx" + o3, "obaly", lang)}");
                }
                if (!string.IsNullOrEmpty(t3))
                {
                    model.ItemsTop.Add(t3 + " - " + DbHelper.GetWord(db, "SPRP4", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(t4))
                {
                    var temp = Common.Substring(t4, 0, 10);
                    model.ItemsTop.Add(temp + " - " + DbHelper.GetWord(db, "SPRP5", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(t5))
                {
                    var temp = Common.Substring(t5, 0, 10);
                    model.ItemsTop.Add(temp + " - " + DbHelper.GetWord(db, "SPR4", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(d1))
                {
                    var temp = Common.Substring(d1, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRCountry", "obaly", lang));
                }
                if (!string.IsNullOrEmpty(d2))
                {
                    var temp = Common.Substring(d2, 0, 10);
                    model.ItemsBottom.Add(temp + " - " + DbHelper.GetWord(db, "SPRProd", "obaly", lang));
                }
            }

            // If the ZENRENEX text cannot be produced, an alert is shown and ZenrenexText stays unset. The
            // rest of the HTML is still built and returned.
            try
            {
                // The first three characters of Odkaz select the referenced ZENRENEX text.
                var odkzadr = Common.Substring(obal.Odkaz, 0, 3);
                model.ZenrenexText = Obaly.GetZenrenexTextForObaly(odkzadr, obal.Odkaz, version, langNum, ruleType, false);
            }
            catch (ZenrenexException)
            {
                await AlertsService.DisplayAlert(Gen.common_error, Gen.p_error_decrypt, Gen.common_ok);
            }

            model.Header = DbHelper.GetWord(db, "SExample", "cases", lang);
            model.NameTop = obal.Desc1;
            model.NameBottom = obal.Desc2;
            // The image path comes from the images folder in the app settings.
            model.NameImage = System.IO.Path.Combine(DI.Resolve<IAppSettings>().ImagesForHtmlPath.Value, "un.gif");
            var template = new ObalyTemplate(model);
            return template.Transform();
        });
    }

    /// <summary>
    /// Returns packages in current user selected language
    /// </summary>
    /// <param name="lang"></param>
    /// <returns></returns>
    private List<ObalDto> GetAllCases(LanguageCode lang)
    {
        switch (lang)
        {
            case LanguageCode.CZ:
                return Constants.CasesCz;
            case LanguageCode.EN:
                return Constants.CasesEn;
            case LanguageCode.DE:
                return Constants.CasesDe;
            case LanguageCode.PL:
                return Constants.CasesPl;
            case LanguageCode.SK:
                return Constants.CasesSk;
            default:
                // An unsupported language yields an empty list, so the reload shows no items and
                // loads no content.
                _logger.LogError("Unsupported language selected: {Lang}", lang);
                return new();
        }
    }
}
