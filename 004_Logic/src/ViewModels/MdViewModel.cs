/*
 * Loads the MD records of one version from the database, groups them under two header nodes (MDs,
 * optionally only those still valid, and VMDs) and shows the selected item's text as HTML in
 * Content. The constructor builds the searcher and history and subscribes to the communicator.
 * InitializeAsync then runs ReloadAsync, which loads the items, refreshes display names and shows
 * the current item or a default one. An item's text is decrypted and rendered only when it is
 * first shown or searched, and the result is kept on its MdTextModel. Commands and message-driven
 * loads share one IsBusy guard, and _loadedData keeps the flat list used for lookups by number.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Logic.ViewModels;

public partial class MdViewModel : BaseViewModel
{
    private readonly ILogger<MdViewModel> _logger;
    private readonly ICommunicator<CommunicatorMessage> _communicator;
    private readonly ICryptor _cryptor;
    /// <summary>
    /// MD number to show on the first load instead of the default item. It is used only while no
    /// current MD is set, and is ignored if no loaded non-header MD has this number.
    /// </summary>
    private readonly string? _mdToBeLoadedFirst;
    private readonly ZenrenexVersion _version;

    [ObservableProperty]
    private MdModel? _currentMd;

    /// <summary>
    ///     Only valid MDs?
    /// </summary>
    [ObservableProperty]
    private bool _onlyValid = true;

    [ObservableProperty]
    private string? _content;

    #region Constructors

    /// <summary>
    ///     Creates instance of MdViewModel
    /// </summary>
    /// <param name="version"></param>
    /// <param name="mdToBeLoadedFirst">Content of this MD (by its number) will be loaded instead of the first MD of the list</param>
    public MdViewModel(ZenrenexVersion version, string mdToBeLoadedFirst)
        : this(version)
    {
        _mdToBeLoadedFirst = mdToBeLoadedFirst;
    }

    /// <summary>
    ///     Creates instance of MdViewModel
    /// </summary>
    /// <param name="version"></param>
    public MdViewModel(ZenrenexVersion version)
    {
        _logger = DI.GetLogger<MdViewModel>();
        _cryptor = CryptorService;
        _version = version;
        _communicator = CommunicatorService;
        // Must run before any load, since LoadItems fills Searcher and LoadItemAsync adds to
        // History.
        SetupHelpers();
        SetupCommunicator();
    }

    #endregion

    #region Commands

    #region ReloadCommand

    [RelayCommand]
    private async Task ReloadAsync()
    {
        // LoadItems replaces both _loadedData and the searcher's tree, so display names are
        // refreshed only after it finishes.
        await LoadItems(CurrentLanguage, OnlyValid);
        ReloadDisplayNames();
        //Load first item by default - if it is available
        if (Searcher.Items.Count > 0)
        {
            // Once an MD has been shown, a reload returns that same object rather than picking a
            // default again.
            MdModel? item = GetCurrentOrDefaultMdToLoad();

            if (item != null)
            {
                await LoadItemAsync(item);
            }
        }
    }
    #endregion

    #region LinkClickedCommand

    [RelayCommand]
    private async Task LinkClickedAsync(string link)
    {
        // A click that arrives while another operation holds IsBusy is dropped, not queued.
        if (IsBusy) return;

        IsBusy = true;

        var type = Common.GetBrowserLinkType(link);
        // Only the three listed link types are forwarded; any other type that is not Invalid falls
        // through without a message or a log entry.
        switch (type)
        {
            case BrowserLinkType.Latka:
            case BrowserLinkType.Kapitola:
            case BrowserLinkType.Obal:
                var msg = new CommunicatorMessage(type: type, version: _version, lang: CurrentLanguage, text: link);
                await _communicator.SendMessage(msg);
                break;
            case BrowserLinkType.Invalid:
                _logger.LogError($"Link {link} is invalid");
                break;
        }

        IsBusy = false;
    }
    #endregion

    #region HomeCommand

    [RelayCommand]
    private async Task HomeAsync()
    {
        if (IsBusy) return;

        IsBusy = true;
        // Home always sends a Latka message with no text and the important flag set.
        var msg = new CommunicatorMessage(type: BrowserLinkType.Latka, version: _version, lang: CurrentLanguage, text: null, important: true);
        await _communicator.SendMessage(msg);
        IsBusy = false;
    }
    #endregion

    #region ChangeCurrentMdLanguageCommand

    [RelayCommand]
    private async Task ChangeCurrentMdLanguageAsync(string lang)
    {
        if (CurrentMd == null)
            return;

        // The language choice is stored on the model itself, so later displays and searches of
        // this MD use it too. This path does not check IsBusy and adds a history entry.
        CurrentMd.SelectedLanguage = lang;
        await LoadItemAsync(CurrentMd);
    }
    #endregion

    #endregion

    #region Properties

    public event EventHandler? ContentChanged;

    public HierarchySearcher<MdModel> Searcher { get; set; }
    public History<MdModel> History { get; set; }

    /// <summary>
    /// Each read of this property creates a new command instance.
    /// </summary>
    public System.Windows.Input.ICommand LoadItemCommand => new AsyncRelayCommand<MdModel>(LoadItemAndBeBusyAsync);

    partial void OnContentChanged(string? value)
    {
        // Raised with a null sender on every change of Content.
        ContentChanged?.Invoke(null, EventArgs.Empty);
    }

    #endregion

    #region Initialization
    public override async Task InitializeAsync()
    {
        if (IsBusy) return;

        IsBusy = true;
        await ReloadAsync();
        IsBusy = false;
    }

    private void SetupHelpers()
    {
        SetupSearcher();
        SetupHistory();
    }

    private void SetupSearcher()
    {
        // The searcher gets the text filter below, along with the name of the Children list that
        // MdModel uses for its tree.
        Searcher = new HierarchySearcher<MdModel>(CheckItemContainsFilterAsync, "Children");
    }

    private void SetupHistory()
    {
        // History replays items with triggeredFromHistory set, so moving through history does not
        // add new entries.
        History = new History<MdModel>(async item => await LoadItemAndBeBusyAsync(item, true));
    }

    private void SetupCommunicator()
    {
        // An Md message names an agreement by its number; it is looked up among all loaded MDs, as
        // the one requested at construction is.
        _communicator.RecieveMessage += async (_, args) =>
        {
            // The lookup runs on _loadedData, not on the searcher's tree, so an MD hidden by
            // OnlyValid can still be opened by message. If no MD matches, null is passed and
            // nothing changes.
            if (args?.Type == BrowserLinkType.Md && !string.IsNullOrEmpty(args.Text))
                await LoadItemAndBeBusyAsync(_loadedData.FirstOrDefault(x => !x.IsHeader && x.Cislo == args.Text));
        };
    }
    #endregion

    #region Private methods
    private MdModel? GetCurrentOrDefaultMdToLoad()
    {
        //It was already set
        if (_currentMd != null)
            return _currentMd;

        if (Searcher.Items.Count == 0) return null;

        if (_mdToBeLoadedFirst != null)
        {
            // Searched in the flat list, so this MD is found even when the validity filter left it
            // out of the tree.
            var mdToBeLoadedFirst = _loadedData.FirstOrDefault(x => !x.IsHeader && x.Cislo == _mdToBeLoadedFirst);
            if (mdToBeLoadedFirst != null)
                return mdToBeLoadedFirst;
        }

        // Otherwise the searcher picks a non-header item, so the two header roots are never
        // returned.
        var firstMd = Searcher.GetItemAsync(Searcher.Items, a => !a.IsHeader);
        if (firstMd != null)
            return firstMd;

        return null;
    }

    private async Task LoadItemAndBeBusyAsync(MdModel? item)
    {
        await LoadItemAndBeBusyAsync(item, false);
    }

    private async Task LoadItemAndBeBusyAsync(MdModel? item, bool triggeredFromHistory)
    {
        // A call made while busy returns without loading; the flag is cleared only after the load
        // completes.
        if (IsBusy) return;

        IsBusy = true;
        await LoadItemAsync(item, triggeredFromHistory);
        IsBusy = false;
    }

    /// <summary>
    /// All the work is synchronous and a completed task is returned. A null MD, or one with no text
    /// in its selected language, leaves Content, CurrentMd and History unchanged.
    /// </summary>
    public Task LoadItemAsync(MdModel? md, bool triggeredFromHistory = false)
    {
        if (md == null) return Task.CompletedTask;

        if (!md.TryGetMdTextBySelectedLanguage(out MdTextModel? mdText)) return Task.CompletedTask;

        EnsureTextAndFullHtmlLoaded(md, mdText!);
        Content = mdText!.FullHtml.Value;
        CurrentMd = md;

        if (!triggeredFromHistory)
        {
            // Direct loads are recorded; history navigation passes true so it does not record
            // itself again.
            History.Add(md);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Both steps run at most once per MdTextModel. Decryption has to come first because both HTML
    /// builders read Text.Value.
    /// </summary>
    internal void EnsureTextAndFullHtmlLoaded(MdModel item, MdTextModel mdText)
    {
        if (!mdText.Text.Decrypted)
        {
            mdText.Text.Decrypt(_cryptor);
        }

        if (!mdText.FullHtml.IsSet)
        {
            // A VMD renders only its text; an MD also gets validity, PTV and the table of states.
            var html = item.Type == MdType.Vmd
                ? CreateVmdHtml(mdText)
                : CreateMdHtml(item, mdText);

            mdText.FullHtml.SetValue(html);
        }
    }

    private Task<bool> CheckItemContainsFilterAsync(MdModel item, string filter)
    {
        // Headers, null items and an empty filter never match.
        if (string.IsNullOrEmpty(filter) || item == null || item.IsHeader)
        {
            return Task.FromResult(false);
        }

        if (!item.TryGetMdTextBySelectedLanguage(out MdTextModel? mdText)) return Task.FromResult(false);

        EnsureTextAndFullHtmlLoaded(item, mdText!);

        var html = mdText!.FullHtml.Value;
        // The filter is escaped, so characters such as '.' or '(' are matched literally. Matching
        // runs on the rendered HTML, markup included, so every item searched is decrypted and
        // rendered first.
        filter = Regex.Escape(filter);
        // The HTML is tried first, then the title, then the number; the first match returns true.
        if (html != null && Regex.IsMatch(html, filter, RegexOptions.IgnoreCase))
        {
            return Task.FromResult(true);
        }

        var name = mdText.Nazev;
        if (name != null && Regex.IsMatch(name, filter, RegexOptions.IgnoreCase))
        {
            return Task.FromResult(true);
        }

        var cislo = item.Cislo;
        if (cislo != null && Regex.IsMatch(cislo, filter, RegexOptions.IgnoreCase))
        {
            return Task.FromResult(true);
        }

        return Task.FromResult(false);
    }

    internal async Task<List<MdModel>> GetItemsFromDb(ZenrenexVersion version)
    {
        // Runs on a thread-pool thread, with its own context that is disposed when the query
        // finishes.
        return await Task.Run(() =>
        {
            using (PellatoContext context = DbHelper.GetContext())
            {
                // The version test is a prefix match: code "12" also selects versions "120" and
                // "12a". MDs are sorted by number as strings, then materialized, so the GroupJoin
                // runs in memory over the MdTexty set while the context is open. The VMD type is
                // taken from the number containing "VMD", and AvailableLanguages is sorted and
                // de-duplicated.
                List<MdModel> items = context.Md.AsNoTracking().Where(a => a.Version.StartsWith(version.Code))
                                             .OrderBy(a => a.Cislo)
                                             .ToList()
                                             .GroupJoin(context.MdTexty, md => md.Id, mdText => mdText.MdId,
                                                 (md, mdTexts) =>
                                                 {
                                                     return new MdModel
                                                     {
                                                         MdId = md.Id,
                                                         Cislo = md.Cislo,
                                                         Platnost = md.Platnost,
                                                         Ptv = md.Ptv,
                                                         Type = md.Cislo.Contains("VMD") ? MdType.Vmd : MdType.Md,
                                                         Texts = mdTexts.Select(a => new MdTextModel
                                                         {
                                                             Nazev = a.Nazev,
                                                             Lang = a.Lang,
                                                             Text = new DecryptableText(a.Text)
                                                         }),
                                                         AvailableLanguages = mdTexts.Select(a => a.Lang).OrderBy(a => a)
                                                             .Distinct()
                                                     };
                                                 }).ToList();

                //Set default MdTextModel of md depending on selected language of the app
                var lang = CurrentLanguage.ToString();
                foreach (MdModel item in items)
                {
                    // The app language is chosen when a text exists in it; otherwise the first
                    // text's language is used, or null if the MD has no texts.
                    if (item.Texts.Any(a => a.Lang == lang))
                    {
                        item.SelectedLanguage = lang;
                    }
                    else
                    {
                        item.SelectedLanguage = item.Texts.Select(a => a.Lang).FirstOrDefault();
                    }
                }


                return items;
            }
        });
    }

    internal async Task LoadItems(LanguageCode lang, bool onlyValid)
    {
        _loadedData = await GetItemsFromDb(_version);
        List<MdModel> hESearcherItems = CreateItemHierarchy(_loadedData, lang.ToString(), onlyValid);
        // The tree is cleared before refilling, so the old header roots and children are dropped.
        Searcher.Clear();
        foreach (var item in hESearcherItems)
        {
            Searcher.Items.Add(item!);
        }
    }

    private void ReloadDisplayNames()
    {
        ReloadDisplayNamesRecursively(Searcher.Items, CurrentLanguage);
    }

    private void ReloadDisplayNamesRecursively(IEnumerable<MdModel> items, LanguageCode lang)
    {
        foreach (var item in items)
        {
            item.UpdateDisplayName(lang);
            // Recurses through Children so both header roots and every MD below them get a name
            // for the language.
            ReloadDisplayNamesRecursively(item.Children, lang);
        }
    }

    /// <summary>
    /// Every MD of the version from the last load, including those filtered out of the tree, used
    /// for lookups by number.
    /// </summary>
    private List<MdModel> _loadedData = new();

    /// <summary>
    /// Returns two new header roots on every call: MDs first, then VMDs.
    /// </summary>
    private List<MdModel> CreateItemHierarchy(IEnumerable<MdModel> items, string lang, bool onlyValid)
    {
        using (PellatoContext context = DbHelper.GetContext())
        {
            var root1 = new MdModel
            {
                IsHeader = true,
                HeaderTitle = DbHelper.GetWord(context, "SMDContent", "md", lang),
                Type = MdType.Md
            };
            var root2 = new MdModel
            {
                IsHeader = true,
                HeaderTitle = DbHelper.GetWord(context, "SStatement", "md", lang),
                Type = MdType.Vmd
            };

            // VMDs are added without any validity check.
            root2.Children.AddRange(items.Where(a => a.Type == MdType.Vmd));

            var provider = CultureInfo.CreateSpecificCulture("cs-CZ");
            foreach (MdModel md in items.Where(a => a.Type == MdType.Md))
            {
                // Platnost is parsed in Czech format (day.month.year). The parsed date is at
                // midnight and compared with today's midnight, so an MD whose date is today still
                // counts as valid. An empty or unparseable date counts as not valid.
                bool converted = DateTime.TryParse(md.Platnost, provider, DateTimeStyles.AssumeLocal, out DateTime result);
                md.IsValidToday = converted && result >= DateTime.Today;
                // With the filter off every MD is listed; with it on, only those valid today are.
                if (!onlyValid)
                {
                    root1.Children.Add(md);
                }
                else if (md.IsValidToday)
                {
                    root1.Children.Add(md);
                }
            }

            return new List<MdModel> { root1, root2 };
        }
    }

    private static string CreateMdHtml(MdModel md, MdTextModel mdText)
    {
        var data = new RuntimeTemplater.Models.MdModel();
        string? lang = mdText.Lang;
        using (PellatoContext context = DbHelper.GetContext())
        {
            // Labels are looked up in the "md" group in the text's own language, not the app
            // language, and a missing word becomes an empty string.
            data.TitlePlatnost = DbHelper.GetWord(context, "SValidity", "md", lang) ?? "";
            data.TitleSeznamStatu = DbHelper.GetWord(context, "SListTitle", "md", lang) ?? "";
            data.TitleStat = DbHelper.GetWord(context, "SListCounty", "md", lang) ?? "";
            data.TitlePrist = DbHelper.GetWord(context, "SListIn", "md", lang) ?? "";
            data.TitleOdst = DbHelper.GetWord(context, "SListOut", "md", lang) ?? "";
            data.TitlePtv = DbHelper.GetWord(context, "SPTV", "md", lang) ?? "";
            data.Text = mdText.Text.Value ?? "";
            data.Platnost = md.Platnost ?? "";
            data.Ptv = md.Ptv ?? "";

            // States are sorted by accession value, then by state name.
            List<RuntimeTemplater.Models.MdModel.MdState> states = context.MdStaty.Where(a => a.MdId == md.MdId)
                                                  .OrderBy(a => a.Prist)
                                                  .ThenBy(a => a.Stat)
                                                  .Select(a => new RuntimeTemplater.Models.MdModel.MdState { Nazev = a.Stat ?? "", Prist = a.Prist ?? "", Odst = a.Odst ?? "" })
                                                  .ToList();
            foreach (RuntimeTemplater.Models.MdModel.MdState state in states)
            {
                if (!string.IsNullOrEmpty(state.Nazev))
                {
                    // The state name is replaced by its localized word, found under the key "S"
                    // plus the stored name.
                    state.Nazev = DbHelper.GetWord(context, "S" + state.Nazev, "md", lang);
                }
            }

            data.Staty = states;
        }

        // The filled model is turned into the HTML string by the MD template.
        return new MdTemplate(data).Transform();
    }

    private static string CreateVmdHtml(MdTextModel mdText)
    {
        // A VMD is rendered from its decrypted text alone through the single-string template.
        var data = new SingleStringModel(mdText.Text.Value);
        return new SingleStringTemplate(data).Transform();
    }
    #endregion
}
