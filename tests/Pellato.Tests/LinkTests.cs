/*
 * Checks three things: how link text is recognised and written, how tank codes are split and
 * described, and three navigation helpers. GetBrowserLinkType sorts a link string into a kind, and
 * the hrefs AddLinks writes must read back as the same kinds. Tank-code tips take their words from
 * the Lang rows LinkFixture seeds. Those rows are keyed by the prefixed parts that
 * GetPartOfTankCode returns. HierarchySearcher, Versioner and History are tested on in-memory data
 * only.
 */
using System.Text.RegularExpressions;

using Data.Contexts;
using Data.Models;

using Logic.HelperModels;
using Logic.Helpers;
using Logic.ViewModels;

using Xunit;

using static Pellato.Tests.BrowserFixture;

namespace Pellato.Tests;

/// <summary>Words of the tank-code parts, the only rows the rules below read.</summary>
public class LinkFixture : DatabaseFixture
{
    /// <summary>
    /// Each key is STankCode plus a part as GetPartOfTankCode returns it; for example, part 2 of
    /// L10BN is 3N2. The {0} is filled with the number taken from the code.
    /// </summary>
    protected override void Seed(PellatoContext db)
    {
        db.Lang.AddRange(
            Word("tanks-code-matter", "STankCode3L1", "kapalina"), Word("tanks-code-matter", "STankCode3N2", "tlak {0} bar"),
            Word("tanks-code-matter", "STankCode2P1", "plyn"), Word("tanks-code-matter", "STankCode2N2", "zkušební tlak {0} bar"),
            Word("tanks-code-matter", "STankCodeP5", "s ochranou"));
    }
}

public class LinkTests(LinkFixture fixture) : IClassFixture<LinkFixture>
{
    /// <summary>
    /// null and unknown words are Invalid, dotted numbers are Kapitola even after viz, four digits
    /// are Latka, and digit-letter-digit codes such as 1A1 and 31HA1 are Obal.
    /// </summary>
    [Theory]
    [InlineData(null, BrowserLinkType.Invalid)]
    [InlineData("blank", BrowserLinkType.Blank)]
    [InlineData("1.1.3.6", BrowserLinkType.Kapitola)]
    [InlineData("viz 6.7.2.6.3", BrowserLinkType.Kapitola)]
    [InlineData("1164", BrowserLinkType.Latka)]
    [InlineData("1A1", BrowserLinkType.Obal)]
    [InlineData("31HA1", BrowserLinkType.Obal)]
    [InlineData("DELETE", BrowserLinkType.Invalid)]
    public void GetBrowserLinkType_ClassifiesEachLinkKind(string? link, BrowserLinkType type)
    {
        TestApp.Start(fixture);
        Assert.Equal(type, Common.GetBrowserLinkType(link));
    }

    [Fact]
    public void AddLinks_WritesLinksThatGetBrowserLinkTypeReadsBack()
    {
        TestApp.Start(fixture);
        // The input mixes text to be linked with text that must stay as it is: a date, a decimal
        // with kg, an existing anchor, and script content.
        var html = LinkCreator.AddLinks(
            "<p>Podle 5.4.1 a kapitola 7.5, UN 1164 (UN&nbsp;1057), ne 12.05.2019 ani 1.5 kg.</p>"
            + "<a href=\"3.4\">viz 3.4.7</a><script>var x = '2.2.9.1';</script>");

        var hrefs = Regex.Matches(html, "href=\"([^\"]*)\"").Select(a => a.Groups[1].Value).ToList();
        Assert.Equal(["5.4.1", "7.5", "1164", "1057", "3.4"], hrefs);
        Assert.Equal([BrowserLinkType.Kapitola, BrowserLinkType.Kapitola, BrowserLinkType.Latka, BrowserLinkType.Latka, BrowserLinkType.Kapitola],
            hrefs.Select(a => a.GetBrowserLinkType()));
        Assert.Contains("<a href=\"3.4\">viz 3.4.7</a><script>var x = '2.2.9.1';</script>", html);
    }

    [Fact]
    public void TankCodes_PartsAndTipWords()
    {
        TestApp.Start(fixture);
        // Each part ends with its position and starts with a digit that follows the code's first
        // letter, 3 for L and 2 for P. Part 5 is empty because nothing is in brackets.
        Assert.Equal(["3L1", "3N2", "3B3", "3N4", ""], Enumerable.Range(1, 5).Select(a => TankCodes.GetPartOfTankCode("L10BN", a, false)));
        // With true, part 2 is returned bare, here the number 2.65.
        Assert.Equal(["3G2", "2.65"], [TankCodes.GetPartOfTankCode("LGBF", 2, false), TankCodes.GetPartOfTankCode("S2.65AN(+)", 2, true)]);
        // A bracketed M becomes part 5 as M5, just as (+) gives P5 below.
        Assert.Equal(["2P1", "2N2", "2D3", "2H4", "M5"], Enumerable.Range(1, 5).Select(a => TankCodes.GetPartOfTankCode("P22DH(M)", a, false)));
        Assert.Equal("P5", TankCodes.GetPartOfTankCode("L4BN(+)", 5, false));

        using var db = Data.DbHelper.GetContext();
        // Parts with no seeded word come back null, and tlak {0} bar takes the 10 from L10BN(+).
        Assert.Equal(["kapalina", "tlak 10 bar", null, null, "s ochranou"], TankCodes.GetTankCodeTipParts(db, "L10BN(+)", LanguageCode.CZ));
        // The five parts are joined with the separator and missing words are written as empty, so
        // P22DH ends in three empty fields.
        Assert.Equal("plyn|zkušební tlak 22 bar|||", TankCodes.GetTankCodeTip(db, "P22DH", LanguageCode.CZ, "|"));
    }

    [Fact]
    public async Task HierarchySearcher_SearchesParentsBeforeChildrenAndFindsNearestLevelFirst()
    {
        TestApp.Start(fixture);
        TankCodeThing Node(string name, params TankCodeThing[] children) => new() { Name = name, Children = [.. children] };
        var deep = Node("L4BN");
        var tree = new[] { Node("Kapaliny", Node("L1", deep)), Node("Plyny", Node("L4BN-P")) };
        // Children are read through the property named here, and the match predicate is async, so
        // it could query data.
        var searcher = new HierarchySearcher<TankCodeThing>((a, filter) => Task.FromResult(a.Name.StartsWith(filter)), nameof(TankCodeThing.Children));
        searcher.Items.AddRange(tree);

        await searcher.SearchAsync("L");
        // A parent is listed before its children, and the first root's branch before the second's.
        // The roots themselves do not match L.
        Assert.Equal(["L1", "L4BN", "L4BN-P"], searcher.SearchResults.Select(a => a.Name));
        Assert.Same(deep, searcher.GetItemAsync(tree, a => a.Name == "L4BN"));
        // With several matches, the shallower L1 is returned before its child L4BN.
        Assert.Same(tree[0].Children[0], searcher.GetItemAsync(tree, a => a.Name.StartsWith("L")));
        Assert.Null(searcher.GetItemAsync(tree, a => a.Name == "X"));
    }

    [Fact]
    public void VersionerAndHistory_PickAvailableVersionAndWalkBack()
    {
        TestApp.Start(fixture);
        // V2019 is not among the available versions, so the versioner starts on the newest, V2025.
        var versioner = new Versioner<ZenrenexVersion>(ZenrenexVersion.V2019, [ZenrenexVersion.V2023, ZenrenexVersion.V2025]);
        Assert.Equal(ZenrenexVersion.V2025, versioner.CurrentVersion);
        Assert.True(versioner.LatestVersionLoaded);
        object? changedTo = null;
        // The handler records the sender, which the assert below expects to be the new version
        // itself.
        versioner.CurrentVersionChanged += (s, _) => changedTo = s;
        versioner.CurrentVersion = ZenrenexVersion.V2023;
        Assert.Same(ZenrenexVersion.V2023, changedTo);
        Assert.True(versioner.OtherThanLatestVersionLoaded);

        var loaded = new List<string>();
        // Add only records an entry; the callback runs when navigation loads one, so after one
        // Back only 1.1 has been loaded.
        var history = new History<string>(loaded.Add);
        history.Add("1.1");
        history.Add("7.5");
        Assert.False(history.CanGoForward);
        history.BackCommand.Execute(null);
        Assert.Equal(["1.1"], loaded);
        Assert.True(history.CanGoForward);
        Assert.Throws<NullReferenceException>(() => history.BackCommand.Execute(null));
    }
}
