/*
 * Drives MainViewModel over a small seeded database. MainFixture encrypts matter names and
 * regulation texts with AesCryptor and seeds the rows each section reads. OpenMain builds the view
 * model as the navigation service does, and Loaded then waits for the background section load.
 * Meanwhile Captured collects any exception that load reports through ITaskErrorHandler. The tests
 * act through commands, the browser communicator and the versioner. They read results from view
 * model properties or from the calls that TestApp's navigator and communicator record. Dispose
 * puts back the earlier error handler and the Latest preferred version, so later tests start from
 * those.
 */
using Data;
using Data.Contexts;
using Data.Models;

using DarkHelpers.Abstractions;

using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Cryptography;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

/// <summary>
/// Two matters of the 2025 edition (UN 1057 and 1164) and UN 1057 again in 2023, with the rows
/// the substance hub reads for them, and UN 1202, which only a licensed edition offers.
/// </summary>
public class MainFixture : DatabaseFixture
{
    /// <summary>
    /// Names and regulation texts are seeded encrypted, and every one of them goes through this
    /// single cryptor.
    /// </summary>
    public static readonly AesCryptor Cryptor = new();

    /// <summary>
    /// Every matter shares the same column values except version, ids, name and classification
    /// code. The EN name gets a suffix so it differs from the other languages.
    /// </summary>
    public static Zenrenex Matter(string version, string latkaId, string un, string name, string p3b = "F1") => new()
    {
        Version = version, LatkaId = latkaId, Un = un, Nr = "1", P3a = "3", P3b = p3b, P4 = "II", P5 = "3",
        P6 = "", P7 = "1 L", P7b = "E2", P8 = "P001 IBC02", P9a = "", P9b = "", P10 = "T4", P11 = "", P12 = "LGBF", P13 = "", P14 = "FL",
        P15 = "2", P15a = "D/E", P16 = "", P17 = "", P18 = "", P19 = "", P20 = "33",
        Cz = Cryptor.Encrypt(name), En = Cryptor.Encrypt(name + " EN"), De = Cryptor.Encrypt(name), Fr = Cryptor.Encrypt(name),
        Pl = Cryptor.Encrypt(name), Sk = Cryptor.Encrypt(name)
    };

    protected override void Seed(PellatoContext db)
    {
        // BENZIN's code F1 {--or--} FT1 is shown with the main page's or word, and each code's
        // text comes from the P3b rows below. L1202 is only offered by a licensed edition, so the
        // switching test expects Next to pass over it.
        db.Zenrenex.AddRange(
            Matter("2025", "L1057", "1057", "ACETON"),
            Matter("2025", "L1164", "1164", "BENZIN", "F1 {--or--} FT1"),
            Matter("2023", "L1057", "1057", "ACETON 2023"),
            Matter("2025", "L1202", "1202", "NAFTA"));
        db.P3b.AddRange(
            new P3b { Version = "2025", Trida = "3", Kod = "F1", P3bTexty = [new P3bTexty { Lang = "CZ", Text = "hořlavá kapalina" }] },
            new P3b { Version = "2025", Trida = "3", Kod = "FT1", P3bTexty = [new P3bTexty { Lang = "CZ", Text = "hořlavá kapalina, toxická" }] });
        db.Synonyma.Add(new Synonyma { Version = "2025", Un = "1057", Synonyma1 = "DIMETHYLKETON" });
        db.Chem.AddRange(
            new Chem { Version = "2025", LatkaId = "L1057", Un = "1057", Cas = "CAS-2025" },
            new Chem { Version = "2023", LatkaId = "L1057", Un = "1057", Cas = "CAS-2023" });
        db.Lookup.Add(new Lookup { Version = "2025", Lang = "CZ", Type = "P15", Code = "D/E", Text = "Zákaz průjezdu tunely D a E" });
        // Chapter 4.1.4 wraps each packing instruction in START and END comments, and
        // MenuObalyPokyny shows only what lies between the P001 pair.
        db.Predpisy.Add(new Predpisy
        {
            Version = "2025", Lang = "CZ", Kapitola = "4.1.4",
            Text = Cryptor.Encrypt("<p>úvod</p><!--P001START--><b>Pokyn P001</b>\n<p>kovové sudy</p><!--P001END--><!--P002START-->Pokyn P002<!--P002END-->")
        });
        // Chapter 3.3 holds one S27 part and two S274 parts with other text between them, for the
        // ZenrenexTexts test.
        db.Predpisy.Add(new Predpisy
        {
            Version = "2025", Lang = "CZ", Kapitola = "3.3",
            Text = Cryptor.Encrypt("<!--S27START-->A27<!--S27END--><!--S274START-->první\r\nřádek<!--S274END-->mezi<!--S274START-->druhý<!--S274END-->")
        });
        db.Lang.AddRange(
            new Lang { Page = "main", Key = "SMatterName", Lang1 = "CZ", Text = "Název látky" },
            new Lang { Page = "main", Key = "SPPB", Lang1 = "CZ", Text = "Pokyny pro balení" },
            new Lang { Page = "main", Key = "STunnels", Lang1 = "CZ", Text = "Tunely" },
            new Lang { Page = "main", Key = "or", Lang1 = "CZ", Text = "nebo" });
        // The IMDG row names two EMS codes: both 2025 schedules must appear, and the 2023 F-E must
        // not.
        db.Imdg.Add(new Imdg { Version = "2025", Un = "1057", P5 = "II", P15 = "F-E, S-D" });
        Ems fe = new() { Version = "2025", Kod = "F-E" }, sd = new() { Version = "2025", Kod = "S-D" }, old = new() { Version = "2023", Kod = "F-E" };
        db.Ems.AddRange(fe, sd, old);
        var vety = new[] { "FireTitle1", "FireTyp9Title", "LeakTyp18Title" }.Select(k => new EmsVety { Kod = k }).ToList();
        db.EmsVety.AddRange(vety);
        // Saving here gives the Ems and EmsVety rows their ids before the items and texts below
        // refer to them.
        db.SaveChanges();
        // Adds an item to a schedule and returns the tracked entity; its id is set by the next
        // save.
        EmsPolozky Item(Ems ems, int n, int? forma = null, string? un = null) => db.EmsPolozky.Add(new EmsPolozky { EmsId = ems.Id, Cislo = n, Forma = forma, Un = un }).Entity;
        var items = new[] { Item(fe, 1), Item(fe, 9, 1), Item(fe, 13, un: "1057, 1093"), Item(sd, 3, 2), Item(sd, 18) };
        // Item 8 is left out of the items array, so no text is attached to it.
        Item(fe, 8, 1);
        db.SaveChanges();
        db.EmsTexty.AddRange(
            new EmsTexty { EmsId = fe.Id, Lang = "CZ", Text = "Hořlavé kapaliny" },
            new EmsTexty { EmsId = sd.Id, Lang = "CZ", Text = "Hořlavé kapaliny plovoucí na vodě" },
            new EmsTexty { EmsId = old.Id, Lang = "CZ", Text = "Starý rozpis" });
        // Texts pair with the items array by index, from Hasit pěnou for item 1 of F-E to
        // Nevypouštět for item 18 of S-D, and are stored encrypted.
        db.EmsPolozkyTexty.AddRange(new[] { "Hasit pěnou", "Chladit sudy vodou", "Aceton zvláště", "Odčerpat do nádob", "Nevypouštět" }
            .Select((text, i) => new EmsPolozkyTexty { EmsPolozkaId = items[i].Id, Lang = "CZ", Text = Cryptor.Encrypt(text) }));
        // Sentence texts pair with vety by index, so FireTyp9Title gets Sudy na palubě.
        db.EmsVetyTexty.AddRange(new[] { "Požár", "Sudy na palubě", "Únik do moře" }
            .Select((text, i) => new EmsVetyTexty { EmsVetaId = vety[i].Id, Lang = "CZ", Text = text }));
    }
}

public class MainViewModelTests(MainFixture fixture) : IClassFixture<MainFixture>, IDisposable
{
    /// <summary>Exceptions of the loads the view model starts without awaiting.</summary>
    private class Captured : ITaskErrorHandler
    {
        public List<Exception> Errors { get; } = [];
        public void Handle(Exception ex) => Errors.Add(ex);
    }

    private readonly Captured _errors = new();
    /// <summary>
    /// The handler registered before this test, which Dispose puts back.
    /// </summary>
    private ITaskErrorHandler? _previous;

    /// <summary>As DesktopNavigationService.PushMainAsync: new MainViewModel(version, lang[, latkaId]), then InitializeAsync.</summary>
    private async Task<MainViewModel> OpenMain(string? latkaId = null)
    {
        TestApp.Start(fixture);
        _previous = DI.Resolve<ITaskErrorHandler>();
        // This is registered after TestApp.Start, so errors from this test's background loads land
        // in _errors.
        DI.RegisterSingleton<ITaskErrorHandler>(_errors);
        TestApp.Settings.SetPrefferedVersion(ZenrenexVersion.V2025);
        // Without a latkaId, the view model opens this last matter, which is why OpenMain then
        // waits for L1057.
        TestApp.Settings.LastLoadedMatterId.Set("L1057");
        var vm = latkaId is null
            ? new MainViewModel(TestApp.Settings.GetPrefferedVersion(), LanguageCode.CZ)
            : new MainViewModel(TestApp.Settings.GetPrefferedVersion(), LanguageCode.CZ, latkaId);
        await vm.InitializeAsync();
        await Loaded(vm, latkaId ?? "L1057", "2025");
        return vm;
    }

    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it.
    /// </summary>
    public void Dispose()
    {
        if (_previous is not null)
            DI.RegisterSingleton(_previous);
        TestApp.Settings?.SetPrefferedVersion(ZenrenexVersion.Latest);
    }

    /// <summary>Waits for the section load that setting CurrentZenrenex starts in the background.</summary>
    private async Task Loaded(MainViewModel vm, string latkaId, string version)
    {
        // Polls every 50 ms, at most 200 times (about 10 s), until the shown matter has the wanted
        // id and version and nothing is busy. A captured error fails at once instead of waiting
        // out the time.
        for (var i = 0; i < 200 && !(vm.CurrentZenrenex?.LatkaId == latkaId && vm.CurrentZenrenex.Version == version && !vm.IsBusy); i++)
        {
            Assert.Empty(_errors.Errors);
            await Task.Delay(50);
        }
        Assert.Empty(_errors.Errors);
        // If the time runs out, these asserts report what was shown instead.
        Assert.Equal((latkaId, version), (vm.CurrentZenrenex?.LatkaId, vm.CurrentZenrenex?.Version));
        Assert.False(vm.IsBusy);
    }

    [Fact]
    public async Task OpenByLatkaId_ShowsTheMattersSections()
    {
        var vm = await OpenMain("L1164");

        Assert.Equal("BENZIN", vm.GenHeader);
        Assert.Equal(("3", "1164", "II"), (vm.ZenrenexTrida, vm.BrineTroCislo, vm.ZenrenexObalSkup));
        // The {--or--} marker becomes nebo in the code. The tip puts each code with its P3b text
        // on its own line, separated by that word.
        Assert.Equal("F1 nebo FT1", vm.ZenrenexKlasKod);
        Assert.Equal($"F1 - hořlavá kapalina{Environment.NewLine}nebo{Environment.NewLine}FT1 - hořlavá kapalina, toxická", vm.ZenrenexKlasKodTip);
        // Opening a matter loads the essentials, the main section and the conditions section.
        Assert.True(vm.CodeSections.Essentials.IsLoaded && vm.CodeSections.Main_Zenrenex.IsLoaded && vm.CodeSections.Secondary_Podm.IsLoaded);
        Assert.Equal(("D/E", "Zákaz průjezdu tunely D a E"), (vm.PodmTunel, vm.PodmTunelTip));
        // Opening a matter by id also records it as the last loaded matter.
        Assert.Equal("L1164", TestApp.Settings.LastLoadedMatterId.Value);
    }

    [Fact]
    public async Task SwitchMatter_NextWrapsLinkLoadsAndHistoryGoesBack()
    {
        var vm = await OpenMain();

        // Next goes from L1057 to L1164, and the second Next wraps back to L1057.
        vm.NextZenrenexCommand.Execute(null);
        await Loaded(vm, "L1164", "2025");
        Assert.Equal("BENZIN", vm.GenHeader);
        vm.NextZenrenexCommand.Execute(null);
        await Loaded(vm, "L1057", "2025");

        // A Latka link from the browser, with the UN number as its text, opens that matter in the
        // main view.
        await TestApp.CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Latka, ZenrenexVersion.V2025, LanguageCode.CZ, "1164"));
        await Loaded(vm, "L1164", "2025");

        // Back returns to the matter shown before the link.
        vm.History.BackCommand.Execute(null);
        await Loaded(vm, "L1057", "2025");
        Assert.Equal("ACETON", vm.GenHeader);
    }

    [Fact]
    public async Task MatterInfo_ExportsPdfAndPrintsTheMattersTexts()
    {
        var vm = await OpenMain();

        // Earlier exports are removed so that Single finds only this export.
        foreach (var old in Directory.GetFiles(TestApp.Folder, "*1057.pdf"))
            File.Delete(old);
        await vm.MenuExportPdfCommand.ExecuteAsync(null);
        var text = File.ReadAllText(Assert.Single(Directory.GetFiles(TestApp.Folder, "*1057.pdf")));
        Assert.Contains("Název látky", text);
        Assert.Contains("ACETON", text);
        Assert.Contains("CAS-2025", text);

        await vm.MenuPrintCommand.ExecuteAsync(null);
        // Printing passes the HTML as the first argument of PushBasicHtmlViewAsync.
        Assert.Contains("CAS-2025", (string)TestApp.Navigator.Last("PushBasicHtmlViewAsync")[0]!);
    }

    [Fact]
    public async Task MatterInfo_AfterVersionSwitch_UsesTheShownVersion()
    {
        var vm = await OpenMain();

        // Switching the version reloads the same LatkaId from the 2023 rows.
        vm.Versioner.CurrentVersion = ZenrenexVersion.V2023;
        await Loaded(vm, "L1057", "2023");
        Assert.Equal("ACETON 2023", vm.GenHeader);

        await vm.MenuPrintCommand.ExecuteAsync(null);
        var html = (string)TestApp.Navigator.Last("PushBasicHtmlViewAsync")[0]!;
        Assert.Contains("CAS-2023", html);
        // The CAS comes from the Chem row of the shown version, not from the preferred one.
        Assert.DoesNotContain("CAS-2025", html);
    }

    [Fact]
    public async Task MenuPages_SendChapterAndShowTheRegulationPart()
    {
        var vm = await OpenMain();

        // Class 3 is sent to the browser as chapter 2.2.3.1.1 of the current version.
        await vm.MenuKlasTridaCommand.ExecuteAsync("3");
        var message = TestApp.CommunicatorService.Sent.Last();
        Assert.Equal((BrowserLinkType.Kapitola, "2.2.3.1.1", ZenrenexVersion.V2025), (message.Type, message.Text, message.Version));

        await vm.MenuObalyPokynyCommand.ExecuteAsync("P001");
        var args = TestApp.Navigator.Last("PushBasicHtmlViewAsync");
        // Only the text between the P001 markers of chapter 4.1.4 is shown, with the SPPB word as
        // the title.
        Assert.Equal("<b>Pokyn P001</b>\n<p>kovové sudy</p>", args[0]);
        Assert.Equal("Pokyny pro balení", args[1]);
    }

    [Fact]
    public async Task FieldDetails_OpenLimitedQuantityAndTunnelTable()
    {
        var vm = await OpenMain();

        await vm.ZenrenexOmezMnozClickCommand.ExecuteAsync(null);
        // The arguments are version, language, the P7 value and the UN number.
        Assert.Equal([ZenrenexVersion.V2025, LanguageCode.CZ, "1 L", "1057"], TestApp.Navigator.Last("PushOmezMnozAsync"));

        await vm.PodmTunelClickCommand.ExecuteAsync(null);
        var args = TestApp.Navigator.Last("PushBasicHtmlViewAsync");
        Assert.Contains("<td>D/E</td>", (string)args[0]!);
        Assert.Contains("<td>Zákaz průjezdu tunely D a E</td>", (string)args[0]!);
        Assert.Equal("Tunely", args[1]);
    }

    [Fact]
    public async Task AddToConsignmentNote_PassesTheCurrentMatter()
    {
        var vm = await OpenMain();

        await vm.ZenrenexPridatDoPreprDoklCommand.ExecuteAsync(null);

        // The very same object is passed on, not a copy.
        Assert.Same(vm.CurrentZenrenex, TestApp.Navigator.Last("PushNlDokladAddExistingAsync")[0]);
    }

    [Fact]
    public async Task ImdgTab_ShowsTheMattersEmsSchedules()
    {
        var vm = await OpenMain();

        // Selecting the IMDG section and triggering the load is what fills ImdgHtmlContent.
        vm.CodeSections.SelectMainSections([vm.CodeSections.Main_Imdg]);
        await vm.TriggerMatterLoadCommand.ExecuteAsync(null);

        // Whitespace between tags is removed so the fragments match however the HTML is laid out.
        var html = System.Text.RegularExpressions.Regex.Replace(vm.ImdgHtmlContent, @">\s+<", "><");
        // Both schedules are listed with their texts, and item 13's UN list is written after two
        // breaks.
        foreach (var text in new[] { "<h5>Požár</h5>", "<strong>F-E</strong>", "Hořlavé kapaliny</h4>", "<td>Hasit pěnou</td>",
            "<td>Sudy na palubě</td><td>Chladit sudy vodou</td>", "<br><br>1057, 1093</td><td>Aceton zvláště</td>",
            "<strong>S-D</strong>", "Hořlavé kapaliny plovoucí na vodě</h4>", "<td>Odčerpat do nádob</td>",
            "<strong>Únik do moře</strong><br><br></td><td>Nevypouštět</td>" })
            Assert.Contains(text, html);
        Assert.DoesNotContain("Starý rozpis", html);
    }

    [Fact]
    public void ZenrenexTexts_CutsOutTheMarkedPartsOfTheChapter()
    {
        TestApp.Start(fixture);
        const string all = "<!--S27START-->A27<!--S27END--><!--S274START-->první\r\nřádek<!--S274END-->mezi<!--S274START-->druhý<!--S274END-->";

        // Both S274 parts are joined and the text between them is dropped. The S27 markers do not
        // match S274.
        Assert.Equal("první\r\nřádekdruhý", ZenrenexTexts.GetZenrenexText("3.3", "S274", ZenrenexVersion.V2025, LanguageCode.CZ));
        // With true, the part is headed by its code in strong followed by a break.
        Assert.Equal("<strong>S27</strong><br>A27", ZenrenexTexts.GetZenrenexText("3.3", "S27", ZenrenexVersion.V2025, LanguageCode.CZ, true));
        // Parts come in the given order, and S9, which has no markers, adds nothing.
        Assert.Equal("A27první\r\nřádekdruhý", ZenrenexTexts.GetZenrenexTexts("3.3", ["S27", "S9", "S274"], ZenrenexVersion.V2025, LanguageCode.CZ));
        // null returns the whole chapter, markers included.
        Assert.Equal(all, ZenrenexTexts.GetZenrenexText("3.3", null, ZenrenexVersion.V2025, LanguageCode.CZ));
        // A version or language with no row for the chapter gives an empty string.
        Assert.Equal("", ZenrenexTexts.GetZenrenexText("3.3", "S27", ZenrenexVersion.V2023, LanguageCode.CZ));
        Assert.Equal("", ZenrenexTexts.GetZenrenexText("3.3", "S27", ZenrenexVersion.V2025, LanguageCode.EN));
    }
}
