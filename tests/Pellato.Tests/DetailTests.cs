/*
 * Seeds a fresh PostgreSQL database with one set of 2025 rows and drives the detail view models
 * against it, checking the HTML, lists and titles they build and the messages and navigation they
 * record. DetailFixture is shared by every test of DetailTests through IClassFixture, so its Seed
 * runs once and later tests see any rows an earlier test adds and leaves. Each test starts with
 * TestApp.Start(fixture) and then reads TestApp's recorders: CommunicatorService.Sent for link
 * messages, Navigator for pushed views and FileHandler for saved files. The assembly turns off
 * parallel test runs, which these shared recorders and DbHelper's static connection also depend
 * on.
 */
using Data;
using Data.Contexts;
using Data.Models;

using Logic.Config;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Reports;
using Logic.ViewModels;

using SkiaSharp;

using Xunit;

using static Pellato.Tests.BrowserFixture;

namespace Pellato.Tests;

/// <summary>
/// Rows of the detail windows of the 2025 edition in Czech: two class 3 matters (UN 1057, 1164), their
/// synonyms, tank codes L4BN/LGBF/S2.65AN with their links, test pressures, portable tank
/// instructions T4/T7, standard liquids, a mixed-loading row and the chapter texts they cut from.
/// </summary>
public class DetailFixture : DatabaseFixture
{
    /// <summary>
    /// Builds a 2025 row whose LatkaId is "L" plus the UN and whose other columns are the same for
    /// every matter; for example, Matter("1057", "ACETON") gets LatkaId "L1057". Only the name is
    /// encrypted; the views are expected to show it in plain text.
    /// </summary>
    public static Zenrenex Matter(string un, string name) => new()
    {
        Version = "2025", LatkaId = "L" + un, Un = un, Nr = "1", P3a = "3", P3b = "F1", P4 = "II", P5 = "3", P8 = "P001",
        Cz = Cryptor.Encrypt(name)
    };

    /// <summary>
    /// Runs inside the DatabaseFixture constructor, which saves the rows left pending after this
    /// method returns.
    /// </summary>
    protected override void Seed(PellatoContext db)
    {
        // Both matters share class 3 and code F1, so the class tree puts both under F1 and must
        // order them by UN.
        db.Zenrenex.AddRange(Matter("1057", "ACETON"), Matter("1164", "BENZIN"));
        db.P3b.Add(new P3b { Version = "2025", Trida = "3", Kod = "F1", Poradi = 1 });
        // The 2023 row has the same UN but another version; the synonym test expects only the two
        // 2025 rows.
        db.Synonyma.AddRange(
            new Synonyma { Version = "2025", Un = "1164", Synonyma1 = "MOTOROVÝ BENZIN" },
            new Synonyma { Version = "2025", Un = "1164", Synonyma1 = "BENZIN" },
            new Synonyma { Version = "2023", Un = "1164", Synonyma1 = "STARÝ" });
        // Each chapter text wraps its pieces in START/END markers; the tests expect only the text
        // between the markers, with section numbers such as 3.4.1 turned into links.
        db.Predpisy.AddRange(
            Rule("3.4", "<!--3.4START-->Ustanovení 3.4.1 o omezených množstvích<!--3.4END-->"),
            Rule("4.2", "<!--T23START-->Pokyn T23 viz 4.2.5.2.6<!--T23END-->"),
            Rule("4.3", "<!--POZNCistLS1START-->Poznámka LS<!--POZNCistLS1END--><!--POZNCistLS2START-->Druhá<!--POZNCistLS2END-->"));
        var l4bn = new P12 { Version = "2025", Kod = "L4BN" };
        var lgbf = new P12 { Version = "2025", Kod = "LGBF" };
        // S2.65AN has no KodovaniCisteren row, unlike L4BN and LGBF, and the tank tree is expected
        // to show it apart from them.
        db.P12.AddRange(l4bn, lgbf, new P12 { Version = "2025", Kod = "S2.65AN" });
        db.KodovaniCisteren.AddRange(new KodovaniCisteren { Version = "2025", Kod = "L4BN" }, new KodovaniCisteren { Version = "2025", Kod = "LGBF" });
        // Only 1057 is a seeded matter; the 1798 row appears only when the pressure view lists all
        // rows.
        var amoniak = new ZkusTlak { Version = "2025", Un = "1057", KlasKod = "2TC", TlakSbar = "29", Hmotnost = "0,53" };
        var chlor = new ZkusTlak { Version = "2025", Un = "1798", KlasKod = "2TOC", TlakSbar = "22", Hmotnost = "1,25" };
        db.ZkusTlak.AddRange(amoniak, chlor);
        var aceton = new T411196 { Version = "2025", Un = "1057", Trida = "3", KlasKod = "F1", ObalSkup = "II" };
        db.T411196.Add(aceton);
        // Saving here gives l4bn, lgbf, amoniak, chlor and aceton their database Ids, which the
        // child rows below copy. Without this save, those rows would copy unassigned Ids.
        db.SaveChanges();

        // Each code names the other, so the related-tank list switches between LGBF and L4BN when
        // the selected tank changes.
        db.KodovaniCisterenKody.AddRange(
            new KodovaniCisterenKody { KcId = l4bn.Id, Kod = "LGBF", Type = 0 },
            new KodovaniCisterenKody { KcId = lgbf.Id, Kod = "L4BN", Type = 0 });
        // There are texts only for CZ. The EN test checks rows listed without a name, and the DE
        // test adds a text that cannot be decrypted.
        db.ZkusTlakTexty.AddRange(
            new ZkusTlakTexty { ZkusTlakId = amoniak.Id, Lang = "CZ", Text = Cryptor.Encrypt("AMONIAK") },
            new ZkusTlakTexty { ZkusTlakId = chlor.Id, Lang = "CZ", Text = Cryptor.Encrypt("CHLOR") });
        db.T411196Texty.Add(new T411196Texty { T411196Id = aceton.Id, Lang = "CZ", Text = Cryptor.Encrypt("ACETON") });
        // Index 4 falls in the T1-T22 group; T7 appears only with ViewAll. TloNadr gives the
        // section that becomes the instruction's link.
        db.P10.AddRange(
            new P10 { Version = "2025", Kod = "T4", Index = 4, Tlak = 2.65m, TloNadr = "6.7.2.4.2" },
            new P10 { Version = "2025", Kod = "T7", Index = 7, Tlak = 4m, TloNadr = "6.7.2.4.2" });
        // With only the image "3" given to the view, the row for sign 3 is expected and the row
        // for sign 8 is not.
        db.SpolNakl.AddRange(
            new SpolNakl { Version = "2025", Bz = "3", Z1 = "X", Z3 = "X" },
            new SpolNakl { Version = "2025", Bz = "8", Z1 = "X", Z8 = "X" });
        // Placeholders are filled by the views: "Cisterna {0}" becomes "Cisterna AT", and
        // "výpočtový tlak {0} bar" becomes "výpočtový tlak 4 bar" for L4BN. The SEXII text ends in
        // literal backslash sequences, which ExIIContent is expected to drop.
        db.Lang.AddRange(
            Word("class-tree", "STitle", "Třída"), Word("class-tree", "S3F", "Hořlavé kapaliny"), Word("class-tree", "S3F1", "vzplanutí do 60 °C"),
            Word("tanks", "STitle", "Cisterna {0}"),
            Word("main", "SEXII", @"Vozidla EX/II\\r\\n"), Word("main", "SCarSign", "Označení vozidel"), Word("main", "SSignCar1", "Kusy"),
            Word("tanks-code-matter", "STankCode3L1", "kapalina"), Word("tanks-code-matter", "STankCode3N2", "výpočtový tlak {0} bar"),
            Word("tanks-code-matter", "STankCode3B3", "otvory dole"), Word("tanks-code-matter", "STankCode3N4", "bez ventilu"),
            Word("spol-nakl", "SDelete", "Smazat"));
    }
}

public class DetailTests(DetailFixture fixture) : IClassFixture<DetailFixture>
{
    /// <summary>
    /// Loads the one seeded row with that UN on a new context; Single throws if the UN matches no
    /// row or several.
    /// </summary>
    private static DecryptableZenrenex Matter(string un)
    {
        using var db = DbHelper.GetContext();
        return DecryptableZenrenex.FromZenrenex(db.Zenrenex.Single(a => a.Un == un));
    }

    /// <summary>
    /// The last message sent by the app's communicator; indexing with ^1 throws if nothing has been
    /// sent yet.
    /// </summary>
    private static CommunicatorMessage LastSent => TestApp.CommunicatorService.Sent[^1];

    [Fact]
    public async Task Synonyms_OfTheUnInTheVersion()
    {
        TestApp.Start(fixture);
        var vm = new SynonymViewModel(LanguageCode.CZ, ZenrenexVersion.V2025, "1164");
        await vm.InitializeAsync();

        // The rows were inserted in the other order, so the result must be sorted and limited to
        // the 2025 version.
        Assert.Equal(["BENZIN", "MOTOROVÝ BENZIN"], vm.Synonyms);
    }

    [Fact]
    public async Task OmezMnoz_TableWithChapterTextAndLinks()
    {
        TestApp.Start(fixture);
        var vm = new OmezMnozViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "1 L", "1164");
        await vm.InitializeAsync();

        Assert.Contains("<td>1 L</td>", vm.HtmlContent);
        Assert.Contains("Ustanovení <a href=\"3.4.1\">3.4.1</a> o omezených", vm.HtmlContent);
        await vm.LinkClickedCommand.ExecuteAsync("3.4.1");
        // A clicked section number is sent as a Kapitola link with the same text.
        Assert.Equal((BrowserLinkType.Kapitola, "3.4.1"), (LastSent.Type, LastSent.Text));

        // The ADNR edition names no vehicle sign images, and the table is built without them.
        StaticConfig.Init(new StaticConfigOptions { RuleType = Constants.RuleTypeAdnr, AppCodeName = "PellatoTests", AppDisplayName = "Pellato Tests", Version = 0 });
        // StaticConfig, changed just above, is static, so this second view model reads the ADNR
        // rule type.
        vm = new OmezMnozViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "1 L", "1164");
        await vm.InitializeAsync();
        Assert.Contains("<td>1 L</td>", vm.HtmlContent);
    }

    [Fact]
    public async Task TypCistVoz_PagePerCode()
    {
        TestApp.Start(fixture);
        var vm = new TypCistVozViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "AT");
        await vm.InitializeAsync();

        // The code list is fixed and does not come from the database; "AT" from the constructor
        // becomes the selected page.
        Assert.Equal(["AT", "FL", "EX/II", "EX/III"], vm.Codes);
        Assert.Contains("Cisterna AT", vm.HtmlContent);
        // The setter rebuilds HtmlContent before it returns, which is why the next line can assert
        // with no wait.
        vm.SelectedCode = "FL";
        Assert.Contains("Cisterna FL", vm.HtmlContent);
    }

    [Fact]
    public async Task PozNaKonst_TextsMemuAndDetail()
    {
        TestApp.Start(fixture);
        var vm = new PozNaKonstViewModel(ZenrenexVersion.V2025);
        await vm.InitializeAsync();

        Assert.Equal("Vozidla EX/II", vm.ExIIContent);
        Assert.False(vm.OxEnabled);
        await vm.MemuCommand.ExecuteAsync(null);
        Assert.Equal((BrowserLinkType.Kapitola, "9.2.1.2"), (LastSent.Type, LastSent.Text));
        await vm.OpenDetailCommand.ExecuteAsync("FL");
        // Opening a detail pushes the tank-type view with the version, language and code, in that
        // argument order.
        Assert.Equal([ZenrenexVersion.V2025, LanguageCode.CZ, "FL"], TestApp.Navigator.Last("PushTypCistVozViewAsync"));
    }

    [Fact]
    public async Task Kc_TreeDescriptionNotesAndRelatedTanks()
    {
        TestApp.Start(fixture);
        var vm = new KcViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "L4BN");
        await vm.InitializeAsync();

        // The first tree node holds the codes that have KodovaniCisteren rows, and the second
        // holds S2.65AN.
        Assert.Equal(["L4BN", "LGBF"], vm.AllTanksSearcher.Items[0].Children.Select(a => a.Name));
        Assert.Equal("S2.65AN", Assert.Single(vm.AllTanksSearcher.Items[1].Children).Name);
        // Five entries are expected for the four-letter code L4BN, and the fifth is null. The {0}
        // of the second text is filled with 4, as in L4BN.
        Assert.Equal(["kapalina", "výpočtový tlak 4 bar", "otvory dole", "bez ventilu", null], vm.CurrentTankCodeDescParts);
        // Both pieces come from the two POZNCistLS markers of chapter 4.3, in marker order.
        Assert.Equal(["Poznámka LS", "Druhá"], vm.Notes);
        Assert.Equal(["LGBF"], vm.AllowedMattersTankCodes);
        Assert.Equal(["LGBF"], vm.OtherTanks);
        Assert.Equal("L4BN", Assert.Single(vm.AllowedMatters).Kod);

        // Selecting another tank makes it current, rebuilds its related tanks from its own
        // KodovaniCisterenKody row and records a history step.
        vm.SelectedAllTank = "LGBF";
        Assert.Equal("LGBF", vm.CurrentTankCode);
        Assert.Equal(["L4BN"], vm.OtherTanks);
        Assert.True(vm.History.CanGoBack);
    }

    [Fact]
    public async Task KcLatky_FindsMattersForTankCodeAndTypeAndOpensOne()
    {
        TestApp.Start(fixture);
        // Each name is encrypted "UN" plus the number, so the found list can be checked by its
        // decrypted Value.
        KcMatterDto Dto(string un, string p12, string p14) => new() { Un = un, Nr = "1", P12 = p12, P14 = p14, Name = new DecryptableText(Cryptor.Encrypt("UN" + un)) };
        var vm = new KcLatkyViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, [Dto("1164", "LGBF", "FL"), Dto("1057", "L4BN", "AT"), Dto("1380", "P22DH", "AT"), Dto("1760", "L4BN", "OX")]);
        await vm.InitializeAsync();

        // Of the types given (FL, AT, AT, OX), only AT and FL are offered.
        Assert.Equal(["AT", "FL"], vm.TankTypes.Select(a => a.DisplayName));
        vm.SelectedTankType = vm.TankTypes[1];
        vm.SelectedTankCode = vm.TankCodes.Single(a => a.Code == "L4BN");
        // The search runs after the selection in the background, so the test polls until
        // IsSearching goes false.
        await BrowserTests.Until(() => !vm.IsSearching);

        // 1164 through the codes L4BN admits, 1057 directly; 1380 has another code, 1760 another type.
        Assert.Equal(["1057", "1164"], vm.FoundMatters.Select(a => a.Un));
        Assert.Equal("UN1057", vm.FoundMatters[0].Name.Value);
        vm.SelectedMatter = vm.FoundMatters[0];
        // Choosing a found matter sends a Latka link with its UN.
        Assert.Equal((BrowserLinkType.Latka, "1057"), (LastSent.Type, LastSent.Text));
    }

    [Fact]
    public async Task ZkusTlak_PressuresOfTheUnAndViewAll()
    {
        TestApp.Start(fixture);
        var vm = new ZkusTlakViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, "1057");
        await vm.InitializeAsync();

        Assert.Contains("AMONIAK", vm.HtmlContent);
        Assert.Contains("0,53", vm.HtmlContent);
        Assert.DoesNotContain("CHLOR", vm.HtmlContent);
        // ViewAll reloads in the background, hence the wait for CHLOR to appear.
        vm.ViewAll = true;
        await BrowserTests.Until(() => vm.HtmlContent.Contains("CHLOR"));

        // No row has an English name: they are listed without one.
        vm = new ZkusTlakViewModel(ZenrenexVersion.V2025, LanguageCode.EN, "1057");
        await vm.InitializeAsync();
        vm.ViewAll = true;
        await BrowserTests.Until(() => vm.HtmlContent.Contains("2TOC"));
        Assert.Contains("2TOC", vm.HtmlContent);

        // A failed load (here a text that can't be decrypted) doesn't block the next one.
        using var db = DbHelper.GetContext();
        var bad = new ZkusTlakTexty { ZkusTlakId = db.ZkusTlak.Single(a => a.Un == "1057").Id, Lang = "DE", Text = "x" };
        db.ZkusTlakTexty.Add(bad);
        db.SaveChanges();
        vm = new ZkusTlakViewModel(ZenrenexVersion.V2025, LanguageCode.DE, "1057");
        // The DE text "x" cannot be decrypted, so initialization throws ZenrenexException.
        await Assert.ThrowsAsync<ZenrenexException>(vm.InitializeAsync);
        // Removing the bad row lets the ViewAll reload succeed. HtmlContent may still be null
        // after the failed load, hence the null-conditional check below.
        db.ZkusTlakTexty.Remove(bad);
        db.SaveChanges();
        vm.ViewAll = true;
        await BrowserTests.Until(() => vm.HtmlContent?.Contains("2TOC") == true);
    }

    [Fact]
    public async Task PokProPremCist_InstructionOfTheCodeViewAllAndT23()
    {
        TestApp.Start(fixture);
        var vm = new PokProPremCistViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, 4, "1164", false, false);
        await vm.InitializeAsync();

        // Index 4 selects the T1-T22 group as the current code.
        Assert.Equal("T1-T22", vm.SelectedCode!.DisplayName);
        Assert.Contains(">T4<", vm.HtmlContent);
        Assert.Contains("<a href=\"6.7.2.4.2\">", vm.HtmlContent);
        Assert.DoesNotContain(">T7<", vm.HtmlContent);
        vm.ViewAll = true;
        // Unlike the pressure view, ViewAll here updates HtmlContent before the setter returns.
        Assert.Contains(">T7<", vm.HtmlContent);

        // This constructor opens one instruction by its number, 23, whose text is cut from the
        // chapter 4.2 markers with its section linked.
        var t23 = new PokProPremCistViewModel(ZenrenexVersion.V2025, LanguageCode.CZ, 23, true);
        await t23.InitializeAsync();
        Assert.Contains("Pokyn T23 viz <a href=\"4.2.5.2.6\">4.2.5.2.6</a>", t23.HtmlContent);
    }

    [Fact]
    public async Task StandardKapalina_LiquidOfTheUn()
    {
        TestApp.Start(fixture);
        // The liquid is found by UN in the T411196 rows; both its CZ text and its classification
        // code are expected in the HTML.
        var vm = new StandardKapalinaViewModel(ZenrenexVersion.V2025, "1057");
        await vm.InitializeAsync();

        Assert.Contains("ACETON", vm.HtmlContent);
        Assert.Contains("F1", vm.HtmlContent);
    }

    [Fact]
    public async Task SpolNakl_RowsOfTheSignsAndDeleteLink()
    {
        TestApp.Start(fixture);
        var benzin = Matter("1164");
        var vm = new SpolNaklViewModel(ZenrenexVersion.V2025, [new ZenrenexImageDto { ImageName = "3" }], benzin);
        await vm.InitializeAsync();

        // The delete link carries the matter's database Id, so it is built from the loaded row.
        var delete = $"DELETE_MATTER_{benzin.Id}";
        Assert.Contains($"href=\"{delete}\"", vm.HtmlContent);
        Assert.Contains("BENZIN", vm.HtmlContent);
        Assert.Contains("<!--DONTLINK-->3</td>", vm.HtmlContent);
        Assert.DoesNotContain("<!--DONTLINK-->8</td>", vm.HtmlContent);

        // Following the delete link removes the matter from Items and rebuilds the HTML without
        // its link.
        await vm.LinkClickedCommand.ExecuteAsync(delete);
        Assert.Empty(vm.Items);
        Assert.DoesNotContain(delete, vm.HtmlContent);
        // Any other link text is sent as a Latka link.
        await vm.LinkClickedCommand.ExecuteAsync("1057");
        Assert.Equal(BrowserLinkType.Latka, LastSent.Type);
    }

    [Fact]
    public async Task NahZapis_AddsMatterFromSearchAndDeletes()
    {
        TestApp.Start(fixture);
        var benzin = Matter("1164");
        var vm = new NahZapisViewModel(ZenrenexVersion.V2025, [new ZenrenexImageDto { ImageName = "3" }], benzin);
        await vm.InitializeAsync();
        Assert.Contains("BENZIN", vm.HtmlContent);

        // The command pushes the search view with a callback; the test calls that callback
        // directly, as a chosen search result would.
        await vm.OpenAddMatterCommand.ExecuteAsync(null);
        var callback = (Action<DecryptableZenrenex>)TestApp.Navigator.Last("PushSearchViewAsync")[0]!;
        callback(Matter("1057"));
        Assert.Contains("ACETON", vm.HtmlContent);

        await vm.LinkClickedCommand.ExecuteAsync($"DELETE_MATTER_{benzin.Id}");
        // Deleting by BENZIN's Id leaves only the matter the callback added.
        Assert.Equal(["1057"], vm.Items.Select(a => a.Un));
    }

    [Fact]
    public void SignPrint_Class1PrintsTheClassificationCodeWithTheOtherMarks()
    {
        // For marks "1+6.1" of class 1, the classification code 1.1D stands in for the 1, and 6.1
        // follows on a new line in parentheses.
        Assert.Equal("1.1D\r\n(6.1)", SignPrint.GetSignsForPrint("1+6.1", "1", "1.1D"));
    }

    [Fact]
    public async Task OznVoz_DrawsTheVehiclesOfTheMatter()
    {
        TestApp.Start(fixture);
        // Writes a plain white 400×250 PNG under every distinct vehicle image name in
        // CarOznVozDefinitions, so the creator finds a file for each one.
        using (var white = new SKBitmap(400, 250))
        {
            white.Erase(SKColors.White);
            foreach (var name in Constants.CarOznVozDefinitions.SelectMany(a => a.VehicleDefinitions).Select(a => a.ImageName).Distinct())
            {
                using var file = File.Create(Path.Combine(TestApp.Settings.ImagesForAppPath.Value, name + ".png"));
                white.Encode(file, SKEncodedImageFormat.Png, 100);
            }
        }
        using (var db = DbHelper.GetContext())
            await OznaceniVozidlaCreator.GenerateAndShowAllOznaceniVozidlaForMatter(db, Matter("1164"), ZenrenexVersion.V2025, LanguageCode.CZ, StaticConfig.Rule, TestApp.Navigator as Logic.Services.Abstractions.INavigationService ?? throw new InvalidOperationException());

        var items = (List<OznVozDto>)TestApp.Navigator.Last("PushOznVozAsync")[0]!;
        // The first item's text is the SSignCar1 word seeded above.
        Assert.Equal("Kusy", items[0].Text);
        var bitmap = Assert.Single(items[0].Bitmaps);
        // The source image is all white, so any non-white pixel on row 175 shows that something
        // was drawn onto it.
        Assert.Contains(Enumerable.Range(0, bitmap.Width), x => bitmap.GetPixel(x, 175) != SKColors.White);

        var vm = new OznVozViewModel(items);
        await vm.InitializeAsync();
        Assert.Equal("Označení vozidel", vm.Title);
    }

    [Fact]
    public async Task ClassTree_GroupsMattersOfTheClassWithLinks()
    {
        TestApp.Start(fixture);
        var vm = new ClassTreeViewModel(ZenrenexVersion.V2025, false, "3");
        await vm.InitializeAsync();

        // The title fills the "Třída" word with the class number.
        Assert.Equal("Třída 3", vm.Title);
        Assert.Contains("F - Hořlavé kapaliny", vm.Content);
        Assert.Contains("F1 - vzplanutí do 60 °C", vm.Content);
        Assert.Contains("<a href=\"1057\">1057</a> - ACETON", vm.Content);
        // Both matters sit under F1, and 1057 must come before 1164.
        Assert.True(vm.Content.IndexOf("1057") < vm.Content.IndexOf("1164"));
    }

    [Fact]
    public async Task BasicHtml_LinksChangesAndBundledPdf()
    {
        TestApp.Start(fixture);
        var vm = new BasicHtmlViewModel("<p>viz 7.5.2.1 <del>staré</del><ins>nové</ins></p>", "Pokyny", true, true, []);
        await vm.InitializeAsync();

        Assert.Contains("<a href=\"7.5.2.1\">7.5.2.1</a>", vm.HtmlContent);
        // Deleted text is hidden until changes are turned on.
        Assert.DoesNotContain("staré", vm.HtmlContent);
        await vm.ToggleShowChangesCommand.ExecuteAsync(true);
        Assert.Contains("staré", vm.HtmlContent);
        await vm.LinkClickedCommand.ExecuteAsync("7.5.2.1");
        Assert.Equal(BrowserLinkType.Kapitola, LastSent.Type);

        var pdf = Path.Combine(TestApp.Folder, "pokyny-src.pdf");
        File.WriteAllText(pdf, "%PDF-1.4");
        // With ExportablePdfFilePath set, the export is expected to save that file's bytes
        // unchanged; FileHandler.LastSaved gives the path it wrote.
        var withPdf = new BasicHtmlViewModel("<p>x</p>", "Pokyny", new BasicHtmlOptions { ExportablePdfFilePath = pdf });
        await withPdf.ExportPdfCommand.ExecuteAsync(null);
        Assert.Equal("%PDF-1.4", File.ReadAllText(TestApp.FileHandler.LastSaved!));
    }
}
