/*
 * Shows a list of matters as one HTML page, built from a template with localized column titles,
 * safety marks and a compatibility table. InitializeAsync loads the titles from the database, adds
 * the first matter and renders the page. After that, every change rebuilds the whole page through
 * UpdateSpolNakl. Such changes are adding a matter from the search view, removing one through a
 * delete link in the HTML, or toggling ViewAll. The titles must be loaded before the first render,
 * because each render copies them into the template model.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using DarkHelpers;
using Logic.Config;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Reports;
using Logic.Services.Abstractions;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using System.Text.RegularExpressions;

namespace Logic.ViewModels;

public partial class NahZapisViewModel : BaseViewModel
{
    /// <summary>
    /// This is the matter shown first. It is added to Items in InitializeAsync, not in the
    /// constructor.
    /// </summary>
    private readonly DecryptableZenrenex _firstMatter;
    private readonly ZenrenexVersion _version;
    private readonly LanguageCode _lang;
    private readonly RuleType _ruleType;
    private readonly List<ZenrenexImageDto> _znacky;

    /// <summary>
    /// Setting ViewAll runs OnViewAllChanged, which renders the page again.
    /// </summary>
    [ObservableProperty] private bool _viewAll;
    /// <summary>
    /// Holds the complete rendered page. Each change to Items or ViewAll replaces it with a new
    /// render rather than editing it in place.
    /// </summary>
    [ObservableProperty] private string _htmlContent;
    [ObservableProperty] private string? _addMatterTitle;

    // UI
    private string _unTitle;
    /// <summary>
    /// These localized titles are filled by LoadUiLanguage and copied into the template model on
    /// every render. They stay null until loading has finished.
    /// </summary>
    private string _nameDescTitle;
    private string _classTitle;
    private string _classCodeTitle;
    private string _caseClassTitle;
    private string _safetyMarksTitle;
    private string _safetyMarksTitle2;
    private string _deleteMatterTitle;

    /// <summary>
    /// Rows are rendered in the order of this collection, so newly added matters appear last.
    /// </summary>
    public DarkObservableCollection<DecryptableZenrenex> Items { get; set; } = new();

    public NahZapisViewModel(
        ZenrenexVersion version,
        List<ZenrenexImageDto> znacky,
        DecryptableZenrenex firstMatter)
    {
        _version = version;
        _znacky = znacky;
        _firstMatter = firstMatter;
        // The language and rule are read once here, so a later change of the current language does
        // not affect this page.
        _lang = CurrentLanguage;
        _ruleType = StaticConfig.Rule;
    }

    public override async Task InitializeAsync()
    {
        // Awaited before the first render so the template does not receive null titles.
        await LoadUiLanguage();

        Items.Add(_firstMatter);

        UpdateSpolNakl();
    }

    private async Task LoadUiLanguage()
    {
        // The lookups run on the thread pool and share a single context, which is disposed when
        // they finish. Each lookup takes a key, a section and the language code.
        await Task.Run(() =>
        {
            using PellatoContext db = DbHelper.GetContext();

            var langStr = _lang.ToString();
            Title = DbHelper.GetWord(db, "SCarNVMZSN", "main", langStr);
            _unTitle = DbHelper.GetWord(db, "SUNNumber", "main", langStr);
            _nameDescTitle = DbHelper.GetWord(db, "SNameDesc", "ppb", langStr);
            _classTitle = DbHelper.GetWord(db, "SClass", "main", langStr);
            _classCodeTitle = DbHelper.GetWord(db, "SClassCode", "main", langStr);
            _caseClassTitle = DbHelper.GetWord(db, "SCaseClass", "main", langStr);
            _safetyMarksTitle = DbHelper.GetWord(db, "SSafetyMark", "main", langStr);
            _safetyMarksTitle2 = DbHelper.GetWord(db, "STunnels", "main", langStr);
            _deleteMatterTitle = DbHelper.GetWord(db, "SDelete", "spol-nakl", langStr);
            AddMatterTitle = DbHelper.GetWord(db, "SAdd", "spol-nakl", langStr);
        });
    }

    [RelayCommand]
    private async Task LinkClicked(string link)
    {
        if (string.IsNullOrEmpty(link))
        {
            return;
        }

        // Delete links carry the matter Id, so "DELETE_MATTER_42" yields id 42. A match anywhere
        // in the link counts, and digits beyond the range of a long make Convert.ToInt64 throw.
        var matterOutMatch = Regex.Match(link, @"DELETE_MATTER_(?<id>\d+)");

        if (matterOutMatch.Success)
        {
            var idText = matterOutMatch.Groups["id"].ToString();
            var id = Convert.ToInt64(idText);

            // When several items share one Id, only the first of them is removed.
            var toRemove = Items.FirstOrDefault(a => a.Id == id);
            DeleteMatter(toRemove);
            return;
        }

        // Any link that is not a delete link is forwarded with its detected type, the version and
        // the language.
        var linkType = Common.GetBrowserLinkType(link);
        await CommunicatorService.SendMessage(new CommunicatorMessage(linkType, _version, _lang, link, false));
    }

    [RelayCommand]
    private async Task OpenAddMatterAsync()
    {
        // IsBusy stops a second tap from pushing another search view while the first push is still
        // awaited.
        if (IsBusy)
        {
            return;
        }

        IsBusy = true;
        // The search view hands its chosen matter to AddMatterFromSearch. Matters already in the
        // list are not checked for.
        await NavigatorService.PushSearchViewAsync(AddMatterFromSearch);
        IsBusy = false;
    }

    private void AddMatterFromSearch(DecryptableZenrenex matter)
    {
        Items.Add(matter);
        UpdateSpolNakl();
    }

    private void DeleteMatter(DecryptableZenrenex matter)
    {
        // Remove returns false when the item is absent. The result is ignored, and the page is
        // rendered again anyway.
        _ = Items.Remove(matter);
        UpdateSpolNakl();
    }

    partial void OnViewAllChanged(bool value)
    {
        UpdateSpolNakl();
    }

    private void UpdateSpolNakl()
    {
        var spolNakl = GenerateNahZapis(ViewAll);
        HtmlContent = spolNakl;
    }

    private string GenerateNahZapis(bool viewAll)
    {
        _ = DI.Resolve<IAppSettings>().ImagesForHtmlPath.Value;
        // The same cryptor resolves the localized name of every matter in this render.
        ICryptor cryptor = CryptorService;

        // UI
        var model = new NahZapisModel
        {
            UnTitle = _unTitle,
            NameDescTitle = _nameDescTitle,
            ClassTitle = _classTitle,
            ClassCodeTitle = _classCodeTitle,
            CaseClassTitle = _caseClassTitle,
            SafetyMarksTitle = _safetyMarksTitle,
            SafetyMarksTitle2 = _safetyMarksTitle2,
            DeleteMatterTitle = _deleteMatterTitle,
        };

        // matters with data
        model.Matters = Items.Select(a => new ZenrenexDto
        {
            Id = a.Id,
            Un = a.Un,
            Name = a.GetFullNameByLang(cryptor, _lang),
            Class = a.P3a,
            ClassCode = a.P3b,
            CaseClass = a.P4,
            SafetyMarks = SignPrint.GetSignsForPrint(a.P5, a.P3a, a.P3b),
            SafetyMarks2 = a.P15a
        }).ToList();

        // table
        model.CompatibilityTableData = NahZapisTableDataGenerator.GenerateCompatibilityTableData(Items);

        // The model is turned into HTML by the template, and that HTML is passed through
        // LinkCreator.AddLinks before it is stored.
        return LinkCreator.AddLinks(new NahZapisTemplate(model).Transform(), null);
    }
}
