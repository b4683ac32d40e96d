/*
 * Loads the Predpisy rows for one language and version from the database, builds them into a
 * parent/child tree, and shows the decrypted HTML of the selected item in Content. The constructor
 * wires up history, search, version switching and cross-view messages, and InitializeAsync must
 * then run to fill the tree and show the first item. Every navigation path ends in
 * GetContentFromItemAsync, which sets CurrentPredpis; the generated change hook then refreshes
 * Content. The shared IsBusy flag makes commands and event handlers return early while another
 * load is running.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.HelperModels.Predpisy;
using Logic.Localization;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Logic.ViewModels;

public partial class PredpisyViewModel : BaseViewModel
{
  private readonly ILogger<PredpisyViewModel> _logger;
  /// <summary>
  /// Null when the two-argument constructor is used; InitializeAsync then falls back to "1.1".
  /// </summary>
  private readonly string _firstPredpisToLoad;
  /// <summary>
  /// Chooses which HTML variant goes into Content, and which variant SearchInHierarchyAsync
  /// searches.
  /// </summary>
  private bool _showChanges;
  private readonly LanguageCode _lang;
  private readonly ICryptor _cryptor;
  private readonly ICommunicator<CommunicatorMessage> _communicator;
  /// <summary>
  /// Every assignment that changes this value runs OnCurrentPredpisChanged, which rewrites Content.
  /// </summary>
  [ObservableProperty] private PredpisDto _currentPredpis;
  [ObservableProperty] private string _content;

  /// <summary>
  /// Items holds only the level-1 roots; ReloadItemsAsync replaces them on each load.
  /// </summary>
  public HierarchySearcher<PredpisDto> Searcher { get; set; }
  /// <summary>
  /// Stores Kapitola strings. Going back calls LoadItemByName with triggeredFromHistory true, so
  /// that step is not recorded again.
  /// </summary>
  public History<string> History { get; set; }
  public Versioner<ZenrenexVersion> Versioner { get; set; }

  /// <summary>
  /// Chains to the other constructor first, so all setup runs before the start item is stored.
  /// </summary>
  public PredpisyViewModel(ZenrenexVersion version, LanguageCode lang, string predpis)
    : this(version, lang)
  {
    _firstPredpisToLoad = predpis;
  }

  /// <summary>
  /// LoadVersionAsync returns at once while this is true; InitializeAsync clears it only after the
  /// first item has loaded.
  /// </summary>
  private bool _isInitializing = true; // Prevent loading a version before hierarchy is loaded

  public PredpisyViewModel(ZenrenexVersion version, LanguageCode lang)
  {
    // Stays true until InitializeAsync finishes, so commands and the version and message handlers
    // do nothing before the tree exists.
    IsBusy = true;

    _logger = DI.GetLogger<PredpisyViewModel>();
    _cryptor = CryptorService;
    _communicator = CommunicatorService;
    _lang = lang;

    SetupHistory();
    SetupSearcher();
    SetupVersioner(version);
    SetupCommunicator();
  }

  /// <summary>
  /// If the start item is not found, LoadItemByName returns false and nothing is shown, but both
  /// flags are still cleared.
  /// </summary>
  public override async Task InitializeAsync()
  {
    await ReloadItemsAsync(_lang, Versioner.CurrentVersion);
    var firstPredpisToLoad = _firstPredpisToLoad ?? "1.1";
    // Passing excludeHidden false shows the start item even if it is hidden, without an alert; the
    // item is also added to history.
    await LoadItemByName(firstPredpisToLoad, false, false);
    _isInitializing = false;
    IsBusy = false;
  }

  #region Setup

  private void SetupHistory()
  {
    History = new History<string>(async item => { await LoadItemByName(item, true, false); });
  }

  private void SetupSearcher()
  {
    // SearchInHierarchyAsync is the per-item match test, and "Children" names the property the
    // searcher descends through.
    Searcher = new HierarchySearcher<PredpisDto>(SearchInHierarchyAsync, "Children");
  }

  private void SetupVersioner(ZenrenexVersion version)
  {
    // Only versions with at least one row in the database are offered for selection.
    var availableVersions = GetAvailableVersions();
    Versioner = new Versioner<ZenrenexVersion>(version, availableVersions);

    Versioner.CurrentVersionChanged += async (sender, args) =>
    {
      // While another load runs, including during initialization, this handler skips the reload
      // even though CurrentVersion has already changed.
      if (IsBusy)
      {
        return;
      }

      IsBusy = true;
      await LoadVersionAsync();
      IsBusy = false;
    };
  }

  /// <summary>
  /// Runs one Any query per entry in ZenrenexVersion.AllVersions and keeps their order.
  /// </summary>
  private List<ZenrenexVersion> GetAvailableVersions()
  {
    var availableVersions = new List<ZenrenexVersion>();
    using var db = DbHelper.GetContext();
    
    foreach (var version in ZenrenexVersion.AllVersions)
    {
      if (db.Predpisy.Any(a => a.Version == version.Code))
      {
        availableVersions.Add(version);
      }
    }
    
    return availableVersions;
  }

  private void SetupCommunicator()
  {
    _communicator.RecieveMessage += async (sender, args) =>
    {
      // Only Kapitola messages with non-empty text are handled; all other message types are
      // ignored here.
      if (args?.Type == BrowserLinkType.Kapitola)
      {
        if (!string.IsNullOrEmpty(args?.Text))
        {
          if (IsBusy)
          {
            return;
          }

          IsBusy = true;
          // Surrounding whitespace is trimmed; the result is ignored, so an unknown name just
          // leaves the view unchanged.
          await LoadItemByName(args?.Text?.TrimStart()?.TrimEnd(), false, false);
          IsBusy = false;
        }
      }
    };
  }

  #endregion

  #region Commands

  /// <summary>
  /// Returns true only when a Kapitola link resolved to an item; every other path returns false.
  /// </summary>
  [RelayCommand]
  public async Task<bool> LinkClickAsync(string? linkClicked)
  {
    if (IsBusy)
    {
      return false;
    }

    IsBusy = true;
    var linkType = Common.GetBrowserLinkType(linkClicked);
    switch (linkType)
    {
      case BrowserLinkType.Kapitola:
        _logger.LogDebug($"Kapitola {linkClicked} clicked");
        // Spaces and dots are stripped from both ends, e.g. " 2.3. " becomes "2.3". excludeHidden
        // true makes hidden items raise an alert.
        var loadResult =
          await LoadItemByName(linkClicked.TrimStart(' ', '.').TrimEnd(' ', '.'), false, true);
        // Must be reset here because this branch returns before the reset at the end.
        IsBusy = false;
        return loadResult;
      case BrowserLinkType.Latka:
        // Latka and Obal links are not handled here; they are forwarded with the current version
        // and language.
        await _communicator.SendMessage(
          new CommunicatorMessage(linkType, Versioner.CurrentVersion, _lang, linkClicked));
        break;
      case BrowserLinkType.Obal:
        await _communicator.SendMessage(
          new CommunicatorMessage(linkType, Versioner.CurrentVersion, _lang, linkClicked));
        break;
      case BrowserLinkType.Invalid:
        _logger.LogError($"Link {linkClicked} is invalid");
        break;
    }

    IsBusy = false;
    return false;
  }

  [RelayCommand]
  public async Task<bool> HomeAsync()
  {
    if (IsBusy)
    {
      return false;
    }

    IsBusy = true;
    await _communicator.SendMessage(
      new CommunicatorMessage(BrowserLinkType.Latka, Versioner.CurrentVersion, _lang, null, true));
    IsBusy = false;
    return false;
  }

  /// <summary>
  /// Saves the scroll position, reloads the tree for the new version, then reopens the same
  /// Kapitola there.
  /// </summary>
  public async Task LoadVersionAsync()
  {
    if (_isInitializing)
    {
      return;
    }

    // Capture the current view state
    var lastPredpis = CurrentPredpis;
    if (lastPredpis != null && _saveScrollPositionFunc != null)
    {
      await _saveScrollPositionFunc.Invoke();
    }

    await ReloadItemsAsync(_lang, Versioner.CurrentVersion);
    // Falls back to "1.1" when nothing was shown before the switch.
    var lastKapitola = lastPredpis == null ? "1.1" : lastPredpis.Kapitola;
    var predpis = await FindKapitolaInHierarchyCollectionAsync(Searcher.Items, lastKapitola);
    if (predpis is null)
    {
      // If the Kapitola does not exist in the new version, the change hook sets Content to a
      // single space.
      CurrentPredpis = null;
      return;
    }

    // ReloadItemsAsync cleared history, so this item becomes the first history entry for the new
    // version.
    await GetContentFromItemAsync(predpis, null, false, false);
  }

  [RelayCommand]
  public async Task SelectPredpisAsync(PredpisDto predpis)
  {
    if (IsBusy)
    {
      return;
    }

    IsBusy = true;
    // Unlike the initial load, a user selection passes excludeHidden true, so hidden items raise
    // an alert.
    await GetContentFromItemAsync(predpis, null, false, true);
    IsBusy = false;
  }

  /// <summary>
  /// These callbacks are supplied by the view. Each is optional and is null-checked before use.
  /// </summary>
  private Func<string, Task>? _scrollToFunc;
  private Action<string>? _scrollOnNextLoadAction;
  private Func<Task>? _saveScrollPositionFunc;

  public void SetupScrollTo(Func<string, Task> scrollToFunc)
  {
    _scrollToFunc = scrollToFunc;
  }

  public void SetupScrollOnNextLoad(Action<string> scrollOnNextLoadAction)
  {
    _scrollOnNextLoadAction = scrollOnNextLoadAction;
  }

  public void SetupSaveScrollPosition(Func<Task> saveScrollPositionFunc)
  {
    _saveScrollPositionFunc = saveScrollPositionFunc;
  }

  partial void OnCurrentPredpisChanged(PredpisDto value)
  {
    if (value?.HtmlCode == null)
    {
      // A single space is used rather than null when no HTML exists for the item.
      Content = " ";
      return;
    }

    Content = _showChanges
      ? value?.HtmlCode?.CodeWithChanges
      : value?.HtmlCode?.CodeWithoutChanges;
  }

  [RelayCommand]
  private async Task ToggleShowChangesAsync(bool showChanges)
  {
    // The flag is stored even when nothing is loaded, so the next item shown uses the chosen
    // variant.
    _showChanges = showChanges;
    if (CurrentPredpis?.HtmlCode == null)
    {
      return;
    }

    if (!CurrentPredpis.HtmlCode.HasCode)
    {
      return;
    }

    // Ulož scroll před změnou obsahu
    if (_saveScrollPositionFunc != null)
    {
      await _saveScrollPositionFunc();
    }

    Content = showChanges
      ? CurrentPredpis.HtmlCode.CodeWithChanges
      : CurrentPredpis.HtmlCode.CodeWithoutChanges;
  }

  /// <summary>
  /// Example: if level-2 item "1.2" has empty text and its parent "1" has text, "1" is loaded with
  /// scrollTo "1.2". Because of ??=, the deepest empty item keeps the scroll target. An empty item
  /// without a parent shows nothing.
  /// </summary>
  internal async Task GetContentFromItemAsync(PredpisDto item, string? scrollTo, bool triggeredFromHistory,
    bool excludeHidden)
  {
    if (item == null)
    {
      return;
    }

    Predpisy? dbItem;

    // Dohledej požadovaný Předpis v DB
    {
      using var db = DbHelper.GetContext();
      // Each call opens a short-lived context that is disposed right after the query.
      dbItem = db.Predpisy.AsNoTracking().FirstOrDefault(a => a.Id == item.Id);
    }

    if (dbItem == null)
    {
      return;
    }

    // V případě prázdného obsahu (Level 1 a 2) 
    if (string.IsNullOrEmpty(dbItem.Text))
    {
      if (item.Superior == null)
      {
        return;
      }

      scrollTo ??= dbItem.Kapitola;
      await GetContentFromItemAsync(item.Superior, scrollTo, triggeredFromHistory, excludeHidden);
      return;
    }

    // Pokud je předpis vyloučen, informuj uživatele o tom
    if (excludeHidden && item.IsHidden)
    {
      // The alert appears only when switching to a hidden item; if it is already shown, loading
      // continues.
      if (CurrentPredpis != item)
      {
        await AlertsService.DisplayAlert(Gen.demo_informationNotAvailableTitle,
          Gen.demo_informationNotAvailableText,
          Gen.common_ok);
        return;
      }
    }

    // Decrypt text and prepare HTML if not present
    if (!item.HtmlCode.HasCode)
    {
      // The decrypted HTML is cached on the DTO, so later visits and searches skip decryption.
      item.HtmlCode = await DecryptTextAndCreateHtmlCodeAsync(dbItem.Text);
    }

    if (scrollTo != null)
    {
      // Pokud jsme už na stránce kam chceme přejít, scrolluj (není třeba volat celý obsah znova)
      if (CurrentPredpis == item)
      {
        if (_scrollToFunc != null)
        {
          await _scrollToFunc.Invoke(scrollTo);
        }
      }
      else
      {
        // The target is handed to the view to apply after the new content has rendered.
        _scrollOnNextLoadAction?.Invoke(scrollTo);
      }
    }

    // The generated setter raises change notification only when the value differs, so re-setting
    // the same item does not rewrite Content.
    CurrentPredpis = item;

    if (!triggeredFromHistory)
    {
      // The scroll target is recorded when there is one, so going back returns to the subsection
      // rather than only its parent.
      History.Add(scrollTo ?? dbItem.Kapitola);
    }
  }

  #endregion

  #region Misc

  internal async Task ReloadItemsAsync(LanguageCode lang, ZenrenexVersion version)
  {
    // Clear history on reload
    History.Clear();

    // Vyber prázdné předpisy podle zadaných kritérií
    var items = await SelectItemsFromDbAsync(lang, version);

    // Vytvoř hierarchii TreeView
    var hierarchyItems = await CreateItemsHierarchyAsync(items);
    
    // Vyčisti starý seznam a vlož nový seznam předepisů
    Searcher.Items.Clear();
    Searcher.SearchResults.Clear();
    // Search results are cleared too, because they point into the old tree.
    Searcher.Items.AddRange(hierarchyItems, NotifyCollectionChangedAction.Add);
  }

  private async Task<List<PredpisDto>> SelectItemsFromDbAsync(LanguageCode lang, ZenrenexVersion version)
  {
    // Vyber prázdné předpisy podle zadaných kritérií
    using var db = DbHelper.GetContext();
    // Only rows of rule type C with Main "1" are loaded, ordered by Poradi. The DTOs have no
    // parent and no hidden flag yet; CreateItemsHierarchyAsync rebuilds them.
    return await db.Predpisy.AsNoTracking()
      .Where(a => a.Version == version.Code
                  && a.Lang == lang.ToString()
                  && a.Type == StaticConfig.Rule.C
                  && a.Main == "1")
      .OrderBy(b => b.Poradi)
      .Select(a => new PredpisDto(a.Id, a.Kapitola, a.Nazev, a.Level, null, false))
      .ToListAsync();
  }

  /// <summary>
  /// Relies on the rows arriving in Poradi order as a pre-order walk: each item is attached to the
  /// most recent item one level above it. For levels 1,2,3,2 the second level-2 item joins the same
  /// level-1 parent. A level that appears before any item of its parent level throws ZenrenexException.
  /// Levels outside 1–6 are skipped.
  /// </summary>
  internal async Task<List<PredpisDto>> CreateItemsHierarchyAsync(List<PredpisDto> items)
  {
    return await Task.Run(() =>
    {
      var hierarchyItems = new List<PredpisDto>();
      PredpisDto? level1 = null;
      PredpisDto? level2 = null;
      PredpisDto? level3 = null;
      PredpisDto? level4 = null;
      PredpisDto? level5 = null;
      PredpisDto? level6 = null;
      
      foreach (var predpis in items)
      {
        // Hiding is decided per item from its own Kapitola, not inherited from the parent, and
        // only in the Demo edition.
        var isHidden = StaticConfig.Version == PellaToVersion.Demo && !predpis.Kapitola.StartsWith("1");
        switch (predpis.Level)
        {
          // Top item
          case 1:
            // New DTOs are created here instead of reusing the input objects, so they can carry
            // the parent and the hidden flag.
            level1 = new PredpisDto(predpis.Id, predpis.Kapitola, predpis.Nazev, predpis.Level, null, isHidden);
            hierarchyItems.Add(level1);
            break;
          // Child items from now on
          case 2:
            if (level1 is null)
            {
              throw new ZenrenexException("Level1 is null", "err_predpisyHierarchyCreationFailed");
            }

            level2 = new PredpisDto(predpis.Id, predpis.Kapitola, predpis.Nazev, predpis.Level, level1, isHidden);
            level1.Children.Add(level2);
            break;
          case 3:
            if (level2 is null)
            {
              throw new ZenrenexException("Level2 is null", "err_predpisyHierarchyCreationFailed");
            }

            level3 = new PredpisDto(predpis.Id, predpis.Kapitola, predpis.Nazev, predpis.Level, level2, isHidden);
            level2.Children.Add(level3);
            break;
          case 4:
            if (level3 is null)
            {
              throw new ZenrenexException("Level3 is null", "err_predpisyHierarchyCreationFailed");
            }

            level4 = new PredpisDto(predpis.Id, predpis.Kapitola, predpis.Nazev, predpis.Level, level3, isHidden);
            level3.Children.Add(level4);
            break;
          case 5:
            if (level4 is null)
            {
              throw new ZenrenexException("Level4 is null", "err_predpisyHierarchyCreationFailed");
            }

            level5 = new PredpisDto(predpis.Id, predpis.Kapitola, predpis.Nazev, predpis.Level, level4, isHidden);
            level4.Children.Add(level5);
            break;
          case 6:
            if (level5 is null)
            {
              throw new ZenrenexException("Level5 is null", "err_predpisyHierarchyCreationFailed");
            }

            level6 = new PredpisDto(predpis.Id, predpis.Kapitola, predpis.Nazev, predpis.Level, level5, isHidden);
            level5.Children.Add(level6);
            break;
        }
      }

      return hierarchyItems;
    });
  }

  /// <summary>
  /// An exact Kapitola match is tried first. Otherwise the name's chapter prefix is used to find a
  /// parent, which is then loaded with the full name as the scroll target.
  /// </summary>
  private async Task<bool> LoadItemByName(string? name, bool triggeredFromHistory, bool excludeHidden)
  {
    if (string.IsNullOrEmpty(name))
    {
      return false;
    }

    var predpis = await FindKapitolaInHierarchyCollectionAsync(Searcher.Items, name);
    if (predpis != null)
    {
      await GetContentFromItemAsync(predpis, null, triggeredFromHistory, excludeHidden);
      return true;
    }

    predpis = await FindParentByKapitolaAsync(name);
    if (predpis != null)
    {
      await GetContentFromItemAsync(predpis, name, triggeredFromHistory, excludeHidden);
      return true;
    }

    return false;
  }

  private async Task<PredpisDto?> FindParentByKapitolaAsync(string chapterName)
  {
    return await Task.Run(async () =>
    {
      var kapitolaRegex = new System.Text.RegularExpressions.Regex(@"\d{1,2}\.\d{1,2}(\.\d{1,2})?");
      var kapitolaMatch = kapitolaRegex.Match(chapterName);
      if (kapitolaMatch.Success)
      {
        return await FindKapitolaInHierarchyCollectionAsync(Searcher.Items, kapitolaMatch.Value);
      }

      return null;
    });
  }

  /// <summary>
  /// Depth-first search in list order; returns the first match, so with duplicate Kapitola values
  /// the earliest one found wins.
  /// </summary>
  private async Task<PredpisDto?> FindKapitolaInHierarchyCollectionAsync(IList<PredpisDto> items, string searchedName)
  {
    return await Task.Run(async () =>
    {
      foreach (var item in items)
      {
        if (item.Kapitola == searchedName)
        {
          return item;
        }

        if (item.Children.Count > 0)
        {
          var result = await FindKapitolaInHierarchyCollectionAsync(item.Children, searchedName);
          if (result != null)
          {
            return result;
          }
        }
      }

      return null;
    });
  }

  /// <summary>
  /// filter is escaped and matched as plain text, case-insensitively, so characters like "." match
  /// only themselves.
  /// </summary>
  private async Task<bool> SearchInHierarchyAsync(PredpisDto item, string filter)
  {
    // Hidden Predpisy are not searched
    if (item.IsHidden)
    {
      return false;
    }

    // Pokud ještě nebyl HTML kód předpisu vyroben, udělej to teď
    if (!item.HtmlCode.HasCode)
    {
      item.HtmlCode = await GetHtmlCodeByItemIdAsync(item.Id);
    }

    // Return false if there is no HTML code to search in
    if (!item.HtmlCode.HasCode)
    {
      return false;
    }

    // Prohledej celý oddíl
    return await Task.Run(() =>
    {
      filter = System.Text.RegularExpressions.Regex.Escape(filter);

      // Name and kapitola search
      if (System.Text.RegularExpressions.Regex.IsMatch(item.DisplayName, filter,
            System.Text.RegularExpressions.RegexOptions.IgnoreCase))
      {
        return true;
      }

      // Searches only the variant currently shown, so toggling changes can change which items
      // match.
      var code = _showChanges ? item.HtmlCode.CodeWithChanges : item.HtmlCode.CodeWithoutChanges;

      // HTML code search
      if (System.Text.RegularExpressions.Regex.IsMatch(code, filter,
            System.Text.RegularExpressions.RegexOptions.IgnoreCase))
      {
        return true;
      }

      return false;
    });
  }

  /// <summary>
  /// Only ZenrenexException is caught and shown as an error alert; any other exception propagates
  /// to the caller.
  /// </summary>
  private async Task<HtmlCode> DecryptTextAndCreateHtmlCodeAsync(string text)
  {
    try
    {
      var decryptedText = await _cryptor.DecryptAsync(text);
      return await ZenrenexTexts.PrepareHtmlCodeAsync(decryptedText);
    }
    catch (ZenrenexException e)
    {
      _logger.LogError(e, $"Couldn't load and decrypt the text");
      await AlertsService.DisplayAlert(Gen.common_error, Gen.p_error_decrypt, Gen.common_ok);
      return new HtmlCode();
    }
  }

  private async Task<HtmlCode> GetHtmlCodeByItemIdAsync(long itemId)
  {
    return await Task.Run(async () =>
    {
      // Returns an empty HtmlCode when the row is missing or its text is empty, so
      // SearchInHierarchyAsync treats the item as not matching.
      using var db = DbHelper.GetContext();
      var item = db.Predpisy.AsNoTracking().FirstOrDefault(a => a.Id == itemId);
      if (!string.IsNullOrEmpty(item?.Text))
      {
        var htmlCode = await DecryptTextAndCreateHtmlCodeAsync(item.Text);
        return htmlCode;
      }

      return new HtmlCode();
    });
  }

  #endregion
}
