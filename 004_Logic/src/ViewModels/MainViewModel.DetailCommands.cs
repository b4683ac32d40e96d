/*
 * Relay commands for the detail screen, plus helpers that fill the tooltip properties for the
 * current record. Most commands follow one path: read a field of CurrentZenrenex or the command
 * parameter, stop early if IsInputInvalid rejects it, build HTML through HtmlTemplateCreator or
 * ZenrenexTexts, look up a localized title with DbHelper.GetWord, then push the view through
 * _navigator. Two commands hand a chapter reference to _communicator instead of rendering
 * anything. The p3a, p3b, p4 and p5 helpers take a context from their caller, query the localized
 * texts and assign the results straight to view-model properties.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Processors;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
    #region Relay command methods
    
    /// <summary>
    /// The code comes from the command parameter rather than CurrentZenrenex, and it is passed on
    /// without any validity check.
    /// </summary>
    [RelayCommand]
    private async Task KusPokProBal(string kod)
    {
        var title = "";
        // The context is opened only for the word lookup and is disposed before the navigation
        // await, so it is not held across the asynchronous push.
        using (var db = DbHelper.GetContext())
        {
            title = DbHelper.GetWord(db, "SPPB", "main", Lang.ToString());
        }

        // The generated text is wrapped in a SingleStringTemplate and rendered by Transform,
        // rather than joined with JoinParts as the other commands do.
        var template = new SingleStringTemplate(new SingleStringModel(HtmlTemplateCreator.CreatePokynProBaleni(kod)));
        var html = template.Transform();
        await _navigator.PushBasicHtmlViewAsync(html, title, false);
    }

    [RelayCommand]
    private async Task KusZvlUstanProPreprKus()
    {
        // The second argument names the field being checked, and the command ends before any HTML
        // or title work when the check fails.
        if (IsInputInvalid(CurrentZenrenex?.P16, "p16")) return;
        
        var htmlZenrenexTexts = HtmlTemplateCreator.CreateSpecialLawPieceTransfer(CurrentZenrenex?.P16);
        var html = HtmlTemplateCreator.JoinParts(htmlZenrenexTexts);
        
        string title;
        using (var db = DbHelper.GetContext())
        {
            title = DbHelper.GetWord(db, "STitleZUPK", "incode", Lang.ToString());
        }
        await _navigator.PushBasicHtmlViewAsync(html, title, false);
   
    }
    
    [RelayCommand]
    private async Task KusUstanOSpolBal()
    {
        if (IsInputInvalid(CurrentZenrenex?.P9b, "p9b")) return;
        var htmlZenrenexTexts = HtmlTemplateCreator.CreateUstanOSpolBal(CurrentZenrenex.P9b);
        var html = HtmlTemplateCreator.JoinParts(htmlZenrenexTexts);
        
        string title;
        using (var db = DbHelper.GetContext())
        {
            // The interpolated string has no placeholders, so it is the same "incode" group the
            // neighbouring lookups use.
            title = DbHelper.GetWord(db, "STitleZUSP", $"incode", Lang.ToString());
        }

        await _navigator.PushBasicHtmlViewAsync(html, title, false);
    }
    
    [RelayCommand]
    private async Task KusStandardKapalina(string un)
    {
        var version = Versioner.CurrentVersion;
        // Only the version is checked here; the UN parameter goes to the navigator unchecked.
        if (IsInputInvalid(version)) return;
        
        await _navigator.PushStandardKapalinaViewAsync(version, un);
    }

    [RelayCommand]
    private async Task KusZvlUstanProObaly()
    {
        var p8 = CurrentZenrenex?.P8;
        var p9a = CurrentZenrenex?.P9a;
        var version = Versioner.CurrentVersion;
        // The checks short-circuit in this order (version, then p8, then p9a), so the first
        // invalid value ends the command.
        if (IsInputInvalid(version) || IsInputInvalid(p8, "p8") || IsInputInvalid(p9a, "p9a")) return;
        
        // When P9a points to a chapter, the chapter is sent as a Kapitola link and the method
        // returns without pushing any HTML view.
        var (isTextReferencingChapter, chapter) = GeneralZenrenex.IsTextReferingToChapter(p9a!);
        // api knihovnice
        if (isTextReferencingChapter)
        {
            _logger.LogDebug("Sending message {Chapter} as a {MessageType}", chapter, "Kapitola");
            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, chapter!));
            return;
        }
     
        // This using declaration keeps the context open until the method ends, across the await.
        // CreateZvlUstanObaly needs the context, and the title lookup reuses it.
        using var db = DbHelper.GetContext();
        var htmlZenrenexTexts = HtmlTemplateCreator.CreateZvlUstanObaly(db, p9a, p8, version, Lang);
        // The Value of each part is joined with a blank-line break instead of going through
        // JoinParts. For example, parts "A" and "B" become "A<br><br>B".
        var html = string.Join("<br><br>", htmlZenrenexTexts.Select(a => a.Value));
        
        var title = DbHelper.GetWord(db, "STitleZUB", $"incode", Lang.ToString());
        await _navigator.PushBasicHtmlViewAsync(html, title, false);
    }

    [RelayCommand]
    private async Task PreprZvlUstanProLatkyVolLoz()
    {
        var version = Versioner.CurrentVersion;
        // P17 is read through GetP17 with the current _ruleType, so the same record can yield
        // different text depending on the rule type.
        var p17 = CurrentZenrenex?.GetP17(_ruleType);
        if (IsInputInvalid(version) || IsInputInvalid(p17, "p17")) return;
        
        // This is the same chapter redirect as in KusZvlUstanProObaly, but it writes no debug log.
        var (isChapter, chapter) = GeneralZenrenex.IsTextReferingToChapter(p17!);
        if (isChapter)
        {
            await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, version, Lang, chapter!));
            return;
        }
        
        var htmlZenrenexTexts = HtmlTemplateCreator.CreateSpecialLawFreeMatters(p17!);
        var html = HtmlTemplateCreator.JoinParts(htmlZenrenexTexts);
        
        string title;
        using (var db = DbHelper.GetContext())
        {
            title = DbHelper.GetWord(db, "STitleZULVL", "incode", Lang.ToString());
        }
        await _navigator.PushBasicHtmlViewAsync(html, title, false);
    }
    
    [RelayCommand]
    private async Task PreprKontejnerSPlachtouClick()
    {
        // The null-forgiving operator only silences nullable warnings; it adds no runtime check on
        // the tip or title.
        await ShowPreprKontejnerInfoAsync(PreprKontejnerSPlachtouTip!, PreprKontejnerSPlachtouTitle!);
    }

    [RelayCommand]
    private async Task PreprUzavrenyKontejnerClick()
    {
        await ShowPreprKontejnerInfoAsync(PreprUzavrenyKontejnerTip!, PreprUzavrenyKontejnerTitle!);
    }
    
    [RelayCommand]
    private async Task PreprFlexibilniKontejnerClick()
    {
        await ShowPreprKontejnerInfoAsync(PreprFlexibilniKontejnerTip!, PreprFlexibilniKontejnerTitle!);
    }
    
    private async Task ShowPreprKontejnerInfoAsync(string content, string title)
    {
        // we don't want to show FAB because there is close button at the bottom, therefore we pass it
        // this was specially created for these three cases because it's not as important in other cases, hence why
        // is here the optional parameter as well
        await _navigator.PushBasicHtmlViewAsync(content, title, false);
    }
    
    [RelayCommand]
    private async Task TypCistVoz(string code)
    {
        var version = Versioner.CurrentVersion;
        if (IsInputInvalid(version) || IsInputInvalid(code)) return;
        // Contains on the array is an exact, case-sensitive match. For example, "ex/ii" is
        // rejected, which logs an error and pushes nothing.
        var listOfAvailableCodes = new[] { "AT", "FL", "OX", "EX/II", "EX/III" };
        // shouldn't ever happen
        if (!listOfAvailableCodes.Contains(code))
        {
            _logger.LogError("Code {code} isn't contained in allowed codes that could be loaded", code);
            return;
        }
        
        await _navigator.PushTypCistVozViewAsync(version, Lang, code);
    }
    
    [RelayCommand]
    private async Task CistKodovaniCist(string code)
    {
        var version = Versioner.CurrentVersion;
        if (IsInputInvalid(version) || IsInputInvalid(code)) return;
        // Every parenthesised single character is removed and the result trimmed. For example, "XY
        // (+)" becomes "XY", while a two-character group like "(ab)" is left in place.
        code = Regex.Replace(code, @"\(.{1}\)", string.Empty).Trim();
        await _navigator.PushKcViewAsync(version, Lang, code);
    }
    
    [RelayCommand]
    private async Task CistZvlUstanProCist()
    {
        var version = Versioner.CurrentVersion;
        var p13 = CurrentZenrenex?.GetP13(_ruleType);
        if (IsInputInvalid(version) || IsInputInvalid(p13, "p13")) return;
        
        var p13Items = Splitter.GetP13Items(p13);

        string content = "";
        string title;
        // Versions numbered 2013 or later take texts from ZenrenexTexts sections "4.3" and "6.8".
        // Older versions build one memo block per item through DbInsertIntoMemoHtml.
        if (version.Num >= 2013)
        {
            // The "STitleZUTU" heading and the combined "4.3" texts are added only when at least
            // one item exists.
            if (p13Items.Length > 0)
            {
                string subTitle;
                using (var db = DbHelper.GetContext())
                {
                    subTitle = DbHelper.GetWord(db, "STitleZUTU", "incode", Lang.ToString());
                }
                content += $"<b>{subTitle}</b><br><br>";
                content += ZenrenexTexts.GetZenrenexTexts("4.3", p13Items, version, Lang, false);
            }

            
            foreach (var item in p13Items)
            {
                // Items without a "6.8" text are skipped entirely, heading included, so only items
                // that have content get a subtitle.
                var sectionContent = ZenrenexTexts.GetZenrenexText("6.8", item, version, Lang, false);
                if (string.IsNullOrEmpty(sectionContent)) continue;

                string subTitle;
                using (var db = DbHelper.GetContext())
                {
                    // The key is "STitleZU" followed by Common.Substring(item, 0, 2), so items
                    // sharing that prefix get the same heading. A fresh context is opened for each
                    // item.
                    subTitle = DbHelper.GetWord(db, $"STitleZU{Common.Substring(item, 0, 2)}", "incode", Lang.ToString());
                }

                content += $"<b>{subTitle}</b><br><br>" + sectionContent;
            }
        }
        else
        {
            foreach (var item in p13Items)
            {
                string subTitle;
                using (var db = DbHelper.GetContext())
                {
                    subTitle = DbHelper.GetWord(db, $"STitleZU{Common.Substring(item, 0, 2)}", "incode", Lang.ToString());
                }

                content += $"<b>{subTitle}</b><br><br>";
                // In this branch every item gets a heading, whatever the memo HTML returns.
                content += HtmlTemplateCreator.DbInsertIntoMemoHtml(item, true, null, version, Lang);
            }
        }

        // The overall title is fetched last. The view is pushed even if content is still empty.
        using (var db = DbHelper.GetContext())
        {
            title = DbHelper.GetWord(db, "STitleZUC", "incode", Lang.ToString());
        }
        await _navigator.PushBasicHtmlViewAsync(content, title, false);
    }
    
    [RelayCommand]
    private async Task CistZkusTlakyAHmot(string un)
    {
        var version = Versioner.CurrentVersion;
        if (IsInputInvalid(version) || IsInputInvalid(un)) return;
        await _navigator.PushZkusTlakViewAsync(version, Lang, un);
    }

    [RelayCommand]
    private async Task CistPokProPremCistClick(string p10)
    {
        // The UN comes from the current record, while p10 arrives as the command parameter; all
        // three must pass the checks.
        var un = CurrentZenrenex?.Un;
        var version = Versioner.CurrentVersion;
        if (IsInputInvalid(version) || IsInputInvalid(un) || IsInputInvalid(p10)) return;
        var items = Splitter.GetP10Items(p10);
        var content = "";
        var containsViz = false;
        // Only items after a "viz" marker are rendered from section "4.1.9". The flag is set after
        // the check, so the marker itself produces no text. For example, items "viz", "A", "B"
        // append the texts for A and B. Blank items are skipped.
        foreach (var item in items)
        {
            if (containsViz && !string.IsNullOrWhiteSpace(item))
            {
                content += ZenrenexTexts.GetZenrenexText("4.1.9", item, version!, Lang);
            }

            // The marker comparison is case-insensitive through ToLower; a null item compares as
            // not equal.
            if (item?.ToLower() == "viz") containsViz = true;
        }
        
        string title;
        using (var db = DbHelper.GetContext())
        {
            title = DbHelper.GetWord(db, "STitle", "instructions-for-movable-tanks", Lang.ToString());
        }

        // The branches are tried in order: any "viz" marker wins, then a lone "(M)" item, and only
        // then is the first item treated as a tank number.
        if (containsViz)
        {
            await _navigator.PushBasicHtmlViewAsync(content, title, false);
        }
        // within limited quantities
        else if (items.Count() == 1 && items.FirstOrDefault() == "(M)")
        {
            string infoContent;
            using (var db = DbHelper.GetContext())
            {
                infoContent = DbHelper.GetWord(db, "SM", "instructions-for-movable-tanks", Lang.ToString(), "<br>");
            }
            await _navigator.PushBasicHtmlViewAsync(infoContent, title, false);
        }
        else
        {
            // An "(M)" anywhere among the items sets the within-limited flag passed to the tank
            // page.
            var isWithinLimited = items.Contains("(M)");
            var firstItem = items.FirstOrDefault();
            
            // shouldn't ever occur
            if (firstItem == null)
            {
                _logger.LogError("One or more variables are invalid: {Thing}", nameof(firstItem));
                return;
            }
            
            // Only ASCII letters are stripped; any other characters stay. For example, "T11"
            // becomes "11" and converts to 11, while a value that still has non-digit characters
            // makes Convert.ToInt32 throw. That case is logged, and the method returns.
            var tankNumber = Regex.Replace(firstItem, "[a-zA-Z]", "");
            int subtitle;
            try
            {
                subtitle = Convert.ToInt32(tankNumber);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Couldn't convert tank number ({Number}) to int", tankNumber);
                return;
            }

            await _navigator.PushPokProPremCistAsync(version, Lang, subtitle, un, isWithinLimited, false);

        }
    }

    [RelayCommand]
    private async Task CistZvlUstanOPremCist()
    {
        var p11 = CurrentZenrenex?.P11;
        if (IsInputInvalid(p11, "p11")) return;
        // The null-forgiving operator on p11 relies on the IsInputInvalid check just above.
        var htmlZenrenexTexts = HtmlTemplateCreator.CreateSpecialLawMovableTanks(p11!);
        var html = HtmlTemplateCreator.JoinParts(htmlZenrenexTexts);
        // Unlike the other commands, this title comes from a view-model property rather than a
        // database lookup.
        var title = CistZvlUstanOPremCistTitle!;
        await _navigator.PushBasicHtmlViewAsync(html, title, false);
    }
    #endregion

    #region p3a methods

    /// <summary>
    /// Takes the first text matching version, class and language. When none matches, ZenrenexTridaTip
    /// becomes null.
    /// </summary>
    internal void GetZenrenexTridaTip(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
    {
        // joins text with this key-value pair -> separate languages with separate table valued columns by concatenation
        var text = db.Set<P3a>()
            .Join(db.P3aTexty, thing => thing.Id, text => text.P3aId, (thing, text) => new
            {
                Thing = thing,
                Text = text
            })
            .Where(z =>
                // this is the same for all versions
                z.Thing.Version == version.Code &&
                // item's id
                z.Thing.Trida == item.P3a &&
                // localization
                z.Text.Lang == lang.ToString()
            )
            .Select(z => z.Text.Text)
            .FirstOrDefault();
        
        // The result is assigned unconditionally, so an earlier tip is replaced, even by null.
        ZenrenexTridaTip = text;
    }

    #endregion
    
    #region p3b methods

    /// <summary>
    /// Builds two outputs from the split P3b items. fewText joins each translated item with single
    /// spaces. The tip holds one "item - text" line per item with a text, and each "{--or--}" gets
    /// its own translated line. Tracing items "A", "{--or--}", "B" with texts tA and tB gives the
    /// tip "A - tA", newline, the translated or, newline, "B - tB". An item without a text still
    /// adds its newline but no content. With no items, fewText stays empty and the tip stays null.
    /// </summary>
    internal void GetZenrenexKlasKod(PellatoContext db, ZenrenexVersion version, string? p3a, string? p3b, LanguageCode lang)
    {
        string? tip = null;
        var fewText = string.Empty;
        
        var items = Splitter.GetP3bItems(p3b);
        
        foreach (var item in items)
        {
            if (!string.IsNullOrEmpty(fewText))
            {
                fewText += " ";
            }
            
            // handle "and" / "or" and others... "kod jednotlivé látky" subtitle
            fewText += DbHelper.TranslateConjunctions(db, item);

            // The or marker is written into the tip and then skipped, so no P3b lookup runs for
            // it.
            if (item == "{--or--}")
            {
                if (!string.IsNullOrEmpty(tip)) tip += Environment.NewLine;
                tip += DbHelper.TranslateConjunctions(db, item);
                continue;
            }
            else
            {
                // The newline goes in before the lookup, whether or not a text is found for this
                // item.
                if (!string.IsNullOrEmpty(tip)) tip += Environment.NewLine;
            }

            // formatted_thing_p3b
            var p3B = db.P3b.Where(a => a.Version == version.Code && a.Trida == p3a && a.Kod == item)
                .SelectMany(a => a.P3bTexty, (p3B, text) => new
                {
                    Thing = p3B,
                    Text = text
                })
                .Where(h =>
                    // this is same for all versions
                    h.Thing.Version == version.Code &&
                    // item's id
                    h.Thing.Trida == p3a &&
                    h.Thing.Kod == item &&
                    // localization
                    h.Text.Lang == lang.ToString()
                )
                .Select(h => h.Text.Text)
                .FirstOrDefault();

            // Appending to a null tip works because C# string concatenation treats null as empty.
            if (!string.IsNullOrEmpty(p3B))
            {
                tip += $"{item} - {p3B}";
            }
        }

        // Both properties are overwritten on every call, including with an empty fewText and a
        // null tip.
        ZenrenexKlasKod = fewText;
        ZenrenexKlasKodTip = tip;
    }
    #endregion
    
    #region p4 methods

    /// <summary>
    /// ZenrenexObalSkupTip becomes null when there is no text for this version, class, code and
    /// language.
    /// </summary>
    internal void GetZenrenexObalSkupTip(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
    {
        // The row is matched by version code, the record's P3a class and its P4 code, joined to
        // its texts, filtered to the language, and the first text is taken.
        var p4 = db.P4.Where(a => a.Version == version.Code && a.Trida == item.P3a && a.Kod == item.P4)
            .SelectMany(a => a.P4Texty, (p4, text) => new
            {
                Thing = p4,
                Text = text
            })
            .Where(h =>
                // this is same for all versions
                h.Thing.Version == version.Code &&
                // item's id
                h.Thing.Trida == item.P3a &&
                h.Thing.Kod == item.P4 &&
                // localization
                h.Text.Lang == lang.ToString()
            )
            .Select(h => h.Text.Text)
            .FirstOrDefault();
        
        ZenrenexObalSkupTip = p4;
    }
    
    #endregion
    
    #region p5 methods

    /// <summary>
    /// The hazard identification number is computed from the record, the rule type and the
    /// no-transport flag. ZenrenexKemlKod is set first, then its tip is looked up for that same
    /// number.
    /// </summary>
    internal void GetZenrenexKemlKod(Zenrenex item, ZenrenexVersion version, RuleType ruleType, LanguageCode lang, bool isNoTransport)
    {
        var kod = GeneralZenrenex.GetHazardIdenfiticationNumber(item, ruleType.Type, isNoTransport);
        ZenrenexKemlKod = kod;
        var tip = GetHazardNumberTip(kod, lang, version);
        ZenrenexKemlKodTip = tip;
    }
    #endregion
}
