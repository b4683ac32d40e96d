/*
 * Seeds a small set of reference rows and drives each browser view model through loading,
 * selecting items, following links, receiving communicator messages and switching version or
 * language. Rule, matter and agreement texts are stored encrypted with BrowserFixture.Cryptor, and
 * the tests expect the plain words in Content. Effects of awaited commands are asserted at once.
 * Work a view model starts without awaiting, after a message, a version switch or a language
 * switch, is polled with Until. Links that leave a browser are checked through the last entry of
 * TestApp.CommunicatorService.Sent, and demo refusals through the count of
 * TestApp.AlertsService.Shown.
 */
using Data.Contexts;
using Data.Models;

using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Cryptography;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

/// <summary>
/// Rows of the five reference browsers: a small regulation tree (2025, CZ), packaging codes 1A1/1A2
/// in 2025 and 1A1 in 2023, one waste code with one matter, three agreements and ERG guides 112 and 128.
/// </summary>
public class BrowserFixture : DatabaseFixture
{
    /// <summary>
    /// One instance encrypts every seeded text. The view models then have to read these rows back
    /// as the plain words the tests look for, such as "Pojem cisterna".
    /// </summary>
    public static readonly AesCryptor Cryptor = new();

    /// <summary>
    /// Builds a CZ regulation row. A null text stays null, as for headings without a body; any
    /// other text is encrypted. Example: Rule("1.2.1", ..., "004", 3, "1") is a level-3 row in
    /// version 2025, placed fourth by Poradi, named "Název 1.2.1".
    /// </summary>
    public static Predpisy Rule(string kapitola, string? text, string poradi = "", int? level = null, string main = "0", string version = "2025") => new()
    {
        Version = version, Lang = "CZ", Type = "", Main = main, Kapitola = kapitola, Nazev = "Název " + kapitola,
        Poradi = poradi, Level = level, Text = text is null ? null : Cryptor.Encrypt(text)
    };

    /// <summary>
    /// A localized UI word looked up by page and key; templates fill these into the content, as in
    /// "1 - druh sud" in the packaging test.
    /// </summary>
    public static Lang Word(string page, string key, string text, string lang = "CZ") => new() { Page = page, Key = key, Lang1 = lang, Text = text };

    protected override void Seed(PellatoContext db)
    {
        // Version 2025 has headings 1 and 1.2 without text, so 1.1 is the first chapter with a
        // body. Rows 3.3 and 6.1 keep the default Main "0" and have no level; their texts hold
        // sections between comment markers that other browsers cut out, and the tree expected in
        // the tests leaves them out.
        db.Predpisy.AddRange(
            Rule("1", null, "001", 1, "1"),
            Rule("1.1", "<html><head><style>p{color:red}</style></head><body><p>Rozsah 1.1 <del>starý</del><ins>nový</ins></p></body></html>", "002", 2, "1"),
            Rule("1.2", null, "003", 2, "1"),
            Rule("1.2.1", "<html><body><p>Pojem cisterna</p></body></html>", "004", 3, "1"),
            Rule("4", "<html><body><p>Balení</p></body></html>", "005", 1, "1"),
            Rule("1", null, "001", 1, "1", "2023"),
            Rule("1.1", "<html><body><p>Rozsah 2023</p></body></html>", "002", 2, "1", "2023"),
            Rule("3.3", "<!--S190START-->Ustanovení 190<!--S190END--><!--S327START-->Ustanovení 327<!--S327END-->"),
            Rule("6.1", "<!--START 6.1.3.1-->Značení obalů<!--END 6.1.3.1--><!--START 6.1.4-->jiné<!--END 6.1.4-->"));
        db.Obaly.AddRange(
            new Data.Models.Obaly { Version = "2025", Name = "1A1", Type = "O", Desc1 = "UN/1A1/Y1.4/150/25", Desc2 = "CZ/VVU", Odkaz = "6.1.3.1" },
            new Data.Models.Obaly { Version = "2025", Name = "1A2", Type = "O", Desc1 = "UN/1A2/X250/S/25", Desc2 = "CZ/VVU", Odkaz = "6.1.3.1" },
            new Data.Models.Obaly { Version = "2023", Name = "1A1", Type = "O", Desc1 = "UN/1A1/Z2.2/100/23", Desc2 = "CZ/VVU", Odkaz = "6.1.3.1" },
            new Data.Models.Obaly { Version = "2023", Name = "1A2", Type = "O", Desc1 = "UN/1A2/X250/S/23", Desc2 = "CZ/VVU", Odkaz = "6.1.3.1" });
        var odpad = new Odpady { Kod = "160504*", NazevCz = "Plyny v tlakových nádobách", PozCz = "nebezpečný" };
        db.Odpady.Add(odpad);
        // P6 lists the special provisions "190 327". The converter test expects their sections
        // from rule 3.3, joined as "Ustanovení 190<br><br>Ustanovení 327".
        db.Zenrenex.Add(new Zenrenex { Version = "2025", LatkaId = "L1990", Un = "1990", Nr = "1", P5 = "2.1", P6 = "190 327", P8 = "P207", Cz = Cryptor.Encrypt("AEROSOLY") });
        // M324 is valid until 2099, M300 expired in 2000 and VMD 1 has no validity date. With
        // OnlyValid on, the first group holds only M324, and VMD 1 sits in the second group.
        var md = new Md { Version = "2025", Cislo = "M324", Platnost = "31.12.2099", Ptv = "ano" };
        var old = new Md { Version = "2025", Cislo = "M300", Platnost = "01.01.2000" };
        var vmd = new Md { Version = "2025", Cislo = "VMD 1" };
        db.Md.AddRange(md, old, vmd);
        var erg = new ErgPokyny { Nazev = "Může explodovat", Podkat = 1 };
        var ergEn = new ErgPokyny { Nazev = "May explode", Podkat = 1 };
        db.ErgPokyny.AddRange(erg, ergEn);
        // Saved here so Entity Framework assigns the generated ids that the link rows below take
        // from odpad, md, old, vmd, erg and ergEn.
        db.SaveChanges();

        db.OdpadyVazby.Add(new OdpadyVazby { IdOdpadu = odpad.Id, LatkaId = "L1990", Un = "1990", Nr = "1" });
        db.MdTexty.AddRange(
            new MdTexty { MdId = md.Id, Lang = "CZ", Nazev = "Lithiové baterie", Text = Cryptor.Encrypt("Dohoda o bateriích") },
            new MdTexty { MdId = md.Id, Lang = "EN", Nazev = "Lithium batteries", Text = Cryptor.Encrypt("Agreement on batteries") },
            new MdTexty { MdId = old.Id, Lang = "CZ", Nazev = "Stará", Text = Cryptor.Encrypt("prošlá") },
            new MdTexty { MdId = vmd.Id, Lang = "CZ", Nazev = "Prohlášení", Text = Cryptor.Encrypt("Text prohlášení") });
        db.MdStaty.Add(new MdStaty { MdId = md.Id, Stat = "CZ", Prist = "01.02.2024" });
        // Guide 128 has only a CZ name and no guide rows; the tests use it only as an item the
        // demo refuses.
        db.Erg.AddRange(
            new Erg { Version = "2025", Lang = "CZ", ErgId = "112", Name = "Výbušniny" },
            new Erg { Version = "2025", Lang = "EN", ErgId = "112", Name = "Explosives" },
            new Erg { Version = "2025", Lang = "CZ", ErgId = "128", Name = "Hořlavé kapaliny" });
        db.ErgGuide.AddRange(
            new ErgGuide { Version = "2025", Lang = "CZ", ErgId = "112", PokynId = erg.Id, Poradi = 1 },
            new ErgGuide { Version = "2025", Lang = "EN", ErgId = "112", PokynId = ergEn.Id, Poradi = 1 });
        // SHealth exists in CZ and EN, so the ERG heading follows the language switch.
        db.Lang.AddRange(
            Word("obaly", "SPRO1", "sud"), Word("obaly", "SPROA", "ocel"), Word("obaly", "SPRKind", "druh"),
            Word("md", "SCZ", "Česko"), Word("md", "SValidity", "Platnost"),
            Word("erg", "SHealth", "Zdraví"), Word("erg", "SHealth", "Health", "EN"));
    }
}

public class BrowserTests(BrowserFixture fixture) : IClassFixture<BrowserFixture>
{
    /// <summary>Waits for work a view model starts without awaiting (version and language switches).</summary>
    internal static async Task Until(Func<bool> condition)
    {
        // Up to 200 checks 25 ms apart, about five seconds in all, before giving up.
        for (var i = 0; i < 200 && !condition(); i++)
            await Task.Delay(25);
        // Checked once more after the loop, so a condition that never came true fails the test
        // instead of passing silently.
        Assert.True(condition());
    }

    [Fact]
    public async Task Predpisy_TreeSelectLinksChangesAndSearch()
    {
        TestApp.Start(fixture);
        var vm = new PredpisyViewModel(ZenrenexVersion.V2025, LanguageCode.CZ);
        await vm.InitializeAsync();

        // The first chapter with text, 1.1, is selected at start. Its <del> text "starý" stays
        // hidden until changes are shown.
        Assert.Equal("1.1", vm.CurrentPredpis.Kapitola);
        Assert.Contains("Rozsah 1.1", vm.Content);
        Assert.DoesNotContain("starý", vm.Content);
        // Only the level-1 rows of 2025 form the top of the tree. Items[0].Children[1].Children[0]
        // walks from 1 to its second child 1.2, and from there to 1.2.1.
        Assert.Equal(["1", "4"], vm.Searcher.Items.Select(a => a.Kapitola));
        var pojem = vm.Searcher.Items[0].Children[1].Children[0];
        Assert.Equal("1.2.1", pojem.Kapitola);

        await vm.SelectPredpisCommand.ExecuteAsync(pojem);
        Assert.Contains("Pojem cisterna", vm.Content);

        // A hidden (demo) chapter only raises the alert.
        await vm.SelectPredpisCommand.ExecuteAsync(vm.Searcher.Items[1]);
        Assert.Single(TestApp.AlertsService.Shown);
        Assert.Same(pojem, vm.CurrentPredpis);

        // A chapter number is opened in this browser and the link counts as handled. A UN number
        // such as "1164" is passed on as a matter link.
        Assert.True(await vm.LinkClickAsync("1.1"));
        Assert.Equal("1.1", vm.CurrentPredpis.Kapitola);
        await vm.LinkClickAsync("1164");
        Assert.Equal((BrowserLinkType.Latka, "1164"), (TestApp.CommunicatorService.Sent[^1].Type, TestApp.CommunicatorService.Sent[^1].Text));

        // Showing changes is expected to bring back the deleted text and add a reference to the
        // changes stylesheet.
        await vm.ToggleShowChangesCommand.ExecuteAsync(true);
        Assert.Contains("starý", vm.Content);
        Assert.Contains("showchanges.css", vm.Content);

        // The chapter in the message is padded with spaces and is still expected to select 1.2.1.
        await TestApp.CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, ZenrenexVersion.V2025, LanguageCode.CZ, " 1.2.1 "));
        await Until(() => vm.CurrentPredpis == pojem && !vm.IsBusy);

        await vm.Searcher.SearchAsync("cisterna");
        Assert.Equal([pojem], vm.Searcher.SearchResults);
        // Search text is plain text, so a bracket neither throws nor matches as a pattern.
        await vm.Searcher.SearchAsync("[cisterna");
        Assert.Empty(vm.Searcher.SearchResults);

        // History so far is 1.1, 1.2.1, 1.1 (link) and 1.2.1 (message), so one step back lands on
        // 1.1.
        vm.History.BackCommand.Execute(null);
        await Until(() => vm.CurrentPredpis.Kapitola == "1.1" && !vm.IsBusy);

        // The version switch keeps chapter 1.1 and loads its 2023 text.
        vm.Versioner.CurrentVersion = ZenrenexVersion.V2023;
        await Until(() => vm.Content.Contains("Rozsah 2023") && !vm.IsBusy);
        Assert.Equal("1.1", vm.CurrentPredpis.Kapitola);
    }

    [Fact]
    public async Task Obaly_LoadsCodeFromTemplateAndObalMessage()
    {
        TestApp.Start(fixture);
        var vm = new ObalyViewModel(ZenrenexVersion.V2025, "1A1");
        await vm.InitializeAsync();

        Assert.Equal("1A1", vm.CurrentObal.Name);
        Assert.Contains("UN/1A1/Y1.4/150/25", vm.Content);
        Assert.Contains("1 - druh sud", vm.Content);
        Assert.Contains("ocel", vm.Content);
        Assert.Contains("Značení obalů", vm.Content);
        Assert.DoesNotContain("jiné", vm.Content);

        await TestApp.CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Obal, ZenrenexVersion.V2025, LanguageCode.CZ, "1A2"));
        await Until(() => vm.CurrentObal.Name == "1A2" && !vm.IsBusy);
        Assert.Contains("UN/1A2/X250/S/25", vm.Content);

        // Loading an item the demo hides raises one alert and leaves 1A2 as the current code.
        await ((CommunityToolkit.Mvvm.Input.IAsyncRelayCommand)vm.LoadItemCommand).ExecuteAsync(vm.Searcher.Items[1].Children[0]);
        Assert.Single(TestApp.AlertsService.Shown);
        Assert.Equal("1A2", vm.CurrentObal.Name);

        // A section number is not handled here; it goes out as a chapter link for the regulation
        // browser.
        await vm.LinkClickAsync("6.1.3.1");
        Assert.Equal(BrowserLinkType.Kapitola, TestApp.CommunicatorService.Sent[^1].Type);
    }

    [Fact]
    public async Task Obaly_VersionSwitch_ShowsTheCodeOfTheNewVersion()
    {
        TestApp.Start(fixture);
        var vm = new ObalyViewModel(ZenrenexVersion.V2025, "1A1");
        await vm.InitializeAsync();
        Assert.Contains("Y1.4", vm.Content);

        // The version switch is not awaited. The code 1A1 is kept, and the content is expected to
        // change to its 2023 marking.
        vm.Versioner.CurrentVersion = ZenrenexVersion.V2023;
        await Until(() => !vm.IsBusy && vm.Content is not null);

        Assert.Contains("UN/1A1/Z2.2/100/23", vm.Content);
    }

    [Fact]
    public async Task Prevodnik_ListsMattersOfWasteAndOpensMatter()
    {
        TestApp.Start(fixture);
        var vm = new PrevodnikViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "160504*");
        await vm.InitializeAsync();

        // Waste code 160504* reaches matter L1990 through the OdpadyVazby row. The matter name
        // shows decrypted ("AEROSOLY"), and the only matter found is selected at once.
        Assert.Equal("Plyny v tlakových nádobách", vm.NazevCz);
        var matter = Assert.Single(vm.Matters);
        Assert.Equal(("1990", "AEROSOLY"), (matter.Un, matter.Name));
        Assert.Same(matter, vm.SelectedMatter);
        Assert.True(vm.ZvlUstanEnabled);
        Assert.EndsWith("z21_2019.gif", Assert.Single(vm.MarkImagePaths));
        // The opened waste code is written back to settings.
        Assert.Equal("160504*", TestApp.Settings.LastLoadedWasteCode.Value);

        await vm.ZvlUstanCommand.ExecuteAsync(null);
        // The provisions 190 and 327 from P6 are looked up in rule 3.3 and shown in a basic HTML
        // view, joined by two line breaks.
        Assert.Equal("Ustanovení 190<br><br>Ustanovení 327", TestApp.Navigator.Last("PushBasicHtmlViewAsync")[0]);

        // Opens the matter by its LatkaId, so the outgoing link is of type LatkaByLatkaId and
        // carries "L1990".
        await vm.OpenMatterCommand.ExecuteAsync(matter.LatkaId);
        var sent = TestApp.CommunicatorService.Sent[^1];
        Assert.Equal((BrowserLinkType.LatkaByLatkaId, "L1990"), (sent.Type, sent.Text));
    }

    [Fact]
    public async Task Md_ValidAgreementsStatesAndLanguageSwitch()
    {
        TestApp.Start(fixture);
        var vm = new MdViewModel(ZenrenexVersion.V2025);
        await vm.InitializeAsync();

        // With OnlyValid on by default, the expired M300 is left out. M324 is the first agreement,
        // so it opens with its CZ text, its validity date and its state name from Lang.
        Assert.Equal(["M324"], vm.Searcher.Items[0].Children.Select(a => a.Cislo));
        Assert.Equal(["VMD 1"], vm.Searcher.Items[1].Children.Select(a => a.Cislo));
        Assert.Equal("M324", vm.CurrentMd!.Cislo);
        Assert.Contains("Dohoda o bateriích", vm.Content);
        Assert.Contains("31.12.2099", vm.Content);
        Assert.Contains("Česko", vm.Content);

        // Switches only the current agreement to its EN text.
        await vm.ChangeCurrentMdLanguageCommand.ExecuteAsync("EN");
        Assert.Contains("Agreement on batteries", vm.Content);

        // After turning the filter off and reloading, M300 joins the list, ordered before M324.
        vm.OnlyValid = false;
        await vm.ReloadCommand.ExecuteAsync(null);
        Assert.Equal(["M300", "M324"], vm.Searcher.Items[0].Children.Select(a => a.Cislo));
    }

    [Fact]
    public async Task Erg_GuideFromPokynyAndLanguageSwitch()
    {
        TestApp.Start(fixture);
        var vm = new ErgViewModel(ZenrenexVersion.V2025);
        await vm.InitializeAsync();

        // Guide 112 opens first. It shows the CZ name, the localized "Zdraví" heading and each
        // linked instruction as a list item.
        Assert.Contains("Výbušniny", vm.Content);
        Assert.Contains("Zdraví", vm.Content);
        Assert.Contains("<li>Může explodovat</li>", vm.Content);

        // In the demo only guide 112 opens; another is refused with the demo alert.
        await ((CommunityToolkit.Mvvm.Input.IAsyncRelayCommand)vm.LoadItemCommand).ExecuteAsync(vm.Searcher.Items.Single(a => a.Number == "128"));
        Assert.Single(TestApp.AlertsService.Shown);
        Assert.Contains("Výbušniny", vm.Content);

        // The language switch is not awaited, so the test polls until the EN instruction and name
        // appear.
        vm.Languager.CurrentLanguage = vm.Languager.ActiveLanguages.First(a => a.Code == LanguageCode.EN);
        await Until(() => vm.Content?.Contains("<li>May explode</li>") == true);
        Assert.Contains("Explosives", vm.Content);
    }

    [Fact]
    public async Task MdAndErg_OpenWindowShowsTheLinkedAgreementAndGuide()
    {
        TestApp.Start(fixture);
        var md = new MdViewModel(ZenrenexVersion.V2025);
        await md.InitializeAsync();
        var erg = new ErgViewModel(ZenrenexVersion.V2025);
        await erg.InitializeAsync();
        Assert.Equal("M324", md.CurrentMd!.Cislo);

        // The agreement message is expected to select VMD 1 in the open agreement browser.
        await TestApp.CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Md, ZenrenexVersion.V2025, LanguageCode.CZ, "VMD 1", true));
        // In the demo the open ERG window takes the linked guide 128 and refuses it as hidden.
        await TestApp.CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Erg, ZenrenexVersion.V2025, LanguageCode.CZ, "128", true));

        // Both messages are handled without awaiting, so the test waits for the agreement switch,
        // the single demo alert and the ERG browser becoming idle. Guide 112 stays on screen.
        await Until(() => md.CurrentMd.Cislo == "VMD 1" && TestApp.AlertsService.Shown.Count == 1 && !erg.IsBusy);
        Assert.Contains("Text prohlášení", md.Content);
        Assert.Contains("Výbušniny", erg.Content);
    }

    [Fact]
    public async Task KcAndMd_ChapterLinkOpensTheRegulationAndUnLinkTheMatter()
    {
        TestApp.Start(fixture);
        var predpisy = new PredpisyViewModel(ZenrenexVersion.V2025, LanguageCode.CZ);
        await predpisy.InitializeAsync();
        var kc = new KcViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "L4BN");
        await kc.InitializeAsync();
        var md = new MdViewModel(ZenrenexVersion.V2025);
        await md.InitializeAsync();

        // A chapter link from another browser reaches the open regulation browser, which selects
        // that chapter. The test waits for it as for any message.
        await kc.LinkClickedCommand.ExecuteAsync("1.2.1");
        await Until(() => predpisy.CurrentPredpis.Kapitola == "1.2.1" && !predpisy.IsBusy);
        await md.LinkClickedCommand.ExecuteAsync("1.1");
        await Until(() => predpisy.CurrentPredpis.Kapitola == "1.1" && !predpisy.IsBusy);

        // A bare UN number is passed on as a matter link.
        await kc.LinkClickedCommand.ExecuteAsync("1990");
        Assert.Equal((BrowserLinkType.Latka, "1990"), (TestApp.CommunicatorService.Sent[^1].Type, TestApp.CommunicatorService.Sent[^1].Text));
    }
}
