/*
 * Builds an HTML compatibility page for a list of matters and keeps it in step with user actions.
 * The constructor captures the version, the image list, the first matter, the current language and
 * the rule. InitializeAsync loads the UI titles on a worker thread, puts the first matter into
 * Items and renders once. After that, adding a matter from search, deleting one through a page
 * link, or toggling ViewAll each rebuilds the whole page through GenerateSpolNakl. That method
 * reads SpolNakl rows and localized words from a fresh context, then passes the model through
 * SpolNaklTemplate and LinkCreator.
 */
using Data;
using Data.Contexts;
using Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Logic.Config;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using DarkHelpers;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using System.Text.RegularExpressions;

namespace Logic.ViewModels;

public partial class SpolNaklViewModel : BaseViewModel
{
    private readonly DecryptableZenrenex _firstMatter;
    private readonly ZenrenexVersion _version;
    private readonly LanguageCode _lang;
    private readonly RuleType _ruleType;
    /// <summary>
    /// Image entries that decide which SpolNakl rows appear when ViewAll is off: a row is kept only
    /// if its Bz matches one of these image names, or through the 7 case in GenerateSpolNakl.
    /// </summary>
    private readonly List<ZenrenexImageDto> _znacky;
    [ObservableProperty] private bool _viewAll;
    public DarkObservableCollection<DecryptableZenrenex> Items { get; set; } = [];
    [ObservableProperty] private string _htmlContent;
    [ObservableProperty] private string _addMatterTitle;
    /// <summary>
    /// Column titles filled once by LoadUiLanguage and copied into every generated model, so they
    /// must be loaded before the first render, as InitializeAsync does.
    /// </summary>
    private string _unTitle;
    private string _nameDescTitle;
    private string _classTitle;
    private string _classCodeTitle;
    private string _caseClassTitle;
    private string _safetyMarksTitle;
    private string _deleteMatterTitle;

    public SpolNaklViewModel(ZenrenexVersion version, List<ZenrenexImageDto> znacky, DecryptableZenrenex firstMatter)
    {
        _version = version;
        _znacky = znacky;
        _firstMatter = firstMatter;
        _lang = CurrentLanguage;
        _ruleType = StaticConfig.Rule;
    }

    public override async Task InitializeAsync()
    {
        await LoadUiLanguage();
        Items.Add(_firstMatter);
        UpdateSpolNakl();
    }

    private async Task LoadUiLanguage() => await Task.Run(() =>
    {
        using var context = DbHelper.GetContext();
        Title = context.GetWord("SCarNVMZSN", "main", _lang.ToString());
        _unTitle = context.GetWord("SUNNumber", "main", _lang.ToString());
        _nameDescTitle = context.GetWord("SNameDesc", "ppb", _lang.ToString());
        _classTitle = context.GetWord("SClass", "main", _lang.ToString());
        _classCodeTitle = context.GetWord("SClassCode", "main", _lang.ToString());
        _caseClassTitle = context.GetWord("SCaseClass", "main", _lang.ToString());
        _safetyMarksTitle = context.GetWord("SSafetyMark", "main", _lang.ToString());
        _deleteMatterTitle = context.GetWord("SDelete", "spol-nakl", _lang.ToString());
        AddMatterTitle = context.GetWord("SAdd", "spol-nakl", _lang.ToString());
    });

    [RelayCommand]
    private async Task LinkClicked(string link)
    {
        if (string.IsNullOrEmpty(link)) return;

        // A delete link is recognised by this pattern anywhere in the link text, so
        // DELETE_MATTER_42 yields id 42 and removes the Items entry with Id 42; any other link is
        // classified by GetBrowserLinkType and forwarded to the communicator with this view's
        // version and language.
        var matcher = Regex.Match(link, @"DELETE_MATTER_(?<id>\d+)");
        if (matcher.Success)
        {
            var idString = matcher.Groups["id"].ToString();
            var id = Convert.ToInt64(idString);
            var matter = Items.FirstOrDefault(a => a.Id == id);
            DeleteMatter(matter);
        }
        else
        {
            var linkType = link.GetBrowserLinkType();
            await CommunicatorService.SendMessage(new CommunicatorMessage(linkType, _version, _lang, link));
        }
    }

    [RelayCommand]
    private async Task OpenAddMatterAsync()
    {
        // IsBusy stops a second tap from pushing another search view while a push is pending; the
        // chosen matter comes back through the AddMatterFromSearch callback.
        if (IsBusy) return;
        IsBusy = true;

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
        Items.Remove(matter);
        UpdateSpolNakl();
    }

    /// <summary>
    /// Regenerates the full HTML synchronously on the caller's thread; adding, deleting and
    /// toggling ViewAll all reach HtmlContent through this single path.
    /// </summary>
    private void UpdateSpolNakl()
    {
        var sp = GenerateSpolNakl(ViewAll);
        HtmlContent = sp;
    }

    partial void OnViewAllChanged(bool value)
    {
        UpdateSpolNakl();
    }

    private string GenerateSpolNakl(bool viewAll)
    {
        // Legend and header words are looked up on every render in the language captured at
        // construction; the transport-deny key gets the rule's C value appended.
        var appSettings = DI.Resolve<IAppSettings>();
        var imagesDir = appSettings.ImagesForHtmlPath.Value;
        var spolNakl = new SpolNaklModel();

        var cryptor = CryptorService;
        using var context = DbHelper.GetContext();
        spolNakl.LegendAllowedTitle = context.GetWord("SAllowed", "spol-nakl", _lang.ToString());
        spolNakl.LegendDenyTitle = context.GetWord("SDeny", "spol-nakl", _lang.ToString());
        spolNakl.LegendUndecidedTitle = context.GetWord("SUndecided", "spol-nakl", _lang.ToString());
        spolNakl.LegendTransportDenyTitle = context.GetWord("STransportDeny" + _ruleType.C, "main", _lang.ToString());
        spolNakl.ForTitle = context.GetWord("SMatterTable", "spol-nakl", _lang.ToString());
        // The heading uses the matter that was passed to the constructor.
        spolNakl.MatterNameTitle = _firstMatter.GetFullNameByLang(cryptor, _lang);
        spolNakl.SecurityMarkTitle = context.GetWord("SSecurityMark", "spol-nakl", _lang.ToString());

        spolNakl.ImagesDirPath = imagesDir;

        // Only rows for the current version code are read, sorted by Bz; AsNoTracking fits because
        // they are only read to fill DTOs.
        var sps = context.SpolNakl
            .Where(a => a.Version == _version.Code)
            .OrderBy(a => a.Bz)
            .AsNoTracking()
            .ToList();
        foreach (var sp in sps)
        {
            BzDto znacka = new();
            string zn = "";

            // A row passes in three cases: ViewAll is on; its Bz, with 5.2 rewritten to 5.2_new,
            // matches an image name (for example, Bz 5.2+1 is checked as 5.2_new+1); or Bz is 7
            // and the first image name starts with 7. In every passing case, zn ends up equal to
            // Bz.
            var firstZnacka = _znacky.FirstOrDefault();
            bool bz7To7 = firstZnacka is not null && Common.Substring(firstZnacka?.ImageName, 0, 1) == "7" && sp.Bz == "7";
            var zn2 = sp.Bz?.Replace("5.2", "5.2_new");
            bool exists = _znacky.Any(a => a.ImageName == zn2);
            if (exists || bz7To7) zn = sp.Bz;
            // With viewAll every row is shown, and the image name comes from the raw Bz as well.
            if (viewAll) zn = sp.Bz;

            if (viewAll || exists || bz7To7)
            {
                znacka.Name = sp.Bz;

                // From version 2011 on, the 5.2 and 5.2+1 marks use the _new image; dots are
                // dropped and plus becomes an underscore, so 5.2+1 gives 52_1_new.gif and 3 gives
                // 3.gif under imagesDir.
                znacka.ImagePath = _version.Num >= 2011 && (zn == "5.2+1" || zn == "5.2")
                    ? Path.Combine(imagesDir, zn.Replace(".", "").Replace("+", "_") + "_new.gif")
                    : Path.Combine(imagesDir, zn.Replace(".", "").Replace("+", "_") + ".gif");

                if (sp.Z1 == "7")
                {
                    znacka.FirstFourMerged = true;
                    znacka.FirstFourMergedTitle = context.GetWord("SSee", "spol-nakl", _lang.ToString());
                    znacka.FirstFourMergedValue = "7.5.2.2";
                }
                else
                {
                    znacka.Z1 = sp.Z1;
                    // A 3 in Z14, and likewise in Z9 below, is shown as 3/2/1.
                    znacka.Z14 = sp.Z14 == "3" ? "3/2/1" : sp.Z14;
                    znacka.Z15 = sp.Z15;
                    znacka.Z16 = sp.Z16;
                }

                znacka.Z21 = sp.Z21;
                znacka.Z3 = sp.Z3;
                znacka.Z41 = sp.Z41;
                znacka.Z42 = sp.Z42;
                znacka.Z43 = sp.Z43;
                znacka.Z51 = sp.Z51;
                znacka.Z521 = sp.Z521;

                znacka.Z61 = sp.Z61;
                znacka.Z62 = sp.Z62;
                znacka.Z7a = sp.Z7a;
                znacka.Z8 = sp.Z8;
                znacka.Z9 = sp.Z9 == "3" ? "3/2/1" : sp.Z9;
                // Called after all columns are set, so null columns, including the ones skipped in
                // the merged case, are replaced before the template sees them.
                znacka.ReplaceNullStringPropertiesWithEmptyString();
                spolNakl.Znacky.Add(znacka);
            }
        }

        spolNakl.ZenrenexX = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/X", _version, _lang);
        spolNakl.Zenrenex1 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/1", _version, _lang);
        spolNakl.Zenrenex2 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/2", _version, _lang);
        spolNakl.Zenrenex3 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/3", _version, _lang);
        spolNakl.Zenrenex4 = ZenrenexTexts.GetZenrenexText("7.5", "7.5.2.1/4", _version, _lang);

        spolNakl.UnTitle = _unTitle;
        spolNakl.NameDescTitle = _nameDescTitle;
        spolNakl.ClassTitle = _classTitle;
        spolNakl.ClassCodeTitle = _classCodeTitle;
        spolNakl.CaseClassTitle = _caseClassTitle;
        spolNakl.SafetyMarksTitle = _safetyMarksTitle;
        spolNakl.DeleteMatterTitle = _deleteMatterTitle;
        // Each matter in Items becomes one row, and its name is resolved through the cryptor; P3a,
        // P3b, P4 and P5 fill class, class code, case class and safety marks.
        spolNakl.Matters = Items.Select(a => new ZenrenexDto
        {
            Id = a.Id,
            Un = a.Un,
            Name = a.GetFullNameByLang(cryptor, _lang),
            Class = a.P3a,
            ClassCode = a.P3b,
            CaseClass = a.P4,
            SafetyMarks = a.P5
        }).ToList();

        // The compatibility grid is built from the same Items collection as the matter rows above.
        spolNakl.CompatibilityTableData = SpolNaklTableDataGenerator.GenerateCompatibilityTableData(Items);

        // The template output goes through LinkCreator.AddLinks before it becomes HtmlContent.
        var transform = new SpolNaklTemplate(spolNakl).Transform();
        transform = LinkCreator.AddLinks(transform, null);
        return transform;
    }
}
