/*
 * Tests the matter searcher and the search page on the data set up by TestApp.Start. The Searcher
 * helper resolves IMatterSearcher from DI and loads one rule version. Basic and Advanced set the
 * search options, run the search and return the LatkaId of each filtered matter, so each
 * expectation is a plain array. One test also reinitialises StaticConfig for a licensed edition
 * and builds a second searcher, to compare its loaded set with the demo's.
 */
using Logic.Config;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

public class SearchTests(MainFixture fixture) : IClassFixture<MainFixture>
{
    private async Task<MatterSearcher> Searcher(ZenrenexVersion version)
    {
        TestApp.Start(fixture);
        var searcher = (MatterSearcher)DI.Resolve<IMatterSearcher>();
        await searcher.EnsureDataLoadedAsync(version);
        return searcher;
    }

    private static async Task<string[]> Basic(MatterSearcher searcher, SearchMode mode, string text)
    {
        searcher.BasicSearchMode = mode;
        searcher.BasicFilterText = text;
        await searcher.BasicSearchAsync();
        return searcher.FilteredData.Select(a => a.LatkaId!).ToArray();
    }

    private static async Task<string[]> Advanced(MatterSearcher searcher, SearchFilterRelationship relationship, params (SearchField Field, string? Text)[] filters)
    {
        searcher.AdvancedSearchOptions.Relationship = relationship;
        // Filters are filled from index 0, so Filters must hold at least as many entries as are
        // passed. Any entry past those keeps its previous field and text.
        for (var i = 0; i < filters.Length; i++)
            (searcher.AdvancedSearchOptions.Filters[i].Field, searcher.AdvancedSearchOptions.Filters[i].FilterText) = filters[i];
        await searcher.AdvancedSearchAsync();
        return searcher.FilteredData.Select(a => a.LatkaId!).ToArray();
    }

    [Fact]
    public async Task Search_FiltersByUnAndHandsTheChosenMatterToTheCaller()
    {
        TestApp.Start(fixture);
        TestApp.Settings.SetPrefferedVersion(ZenrenexVersion.V2025);
        DecryptableZenrenex? chosen = null;
        // The first argument receives the matter the user picks.
        var vm = new SearchViewModel(matter => { chosen = matter; return Task.CompletedTask; }, null);
        await vm.InitializeAsync();

        vm.MatterSearcher.BasicSearchMode = SearchMode.Un;
        vm.MatterSearcher.BasicFilterText = "1164";
        await vm.MatterSearcher.BasicSearchAsync();
        var found = Assert.Single(vm.MatterSearcher.FilteredData);
        await vm.LoadClickedCommand.ExecuteAsync(found);

        // The chosen matter carries the version that was set as preferred before the page opened.
        Assert.Equal(("L1164", "2025"), (chosen?.LatkaId, chosen?.Version));
    }

    [Fact]
    public async Task GetMatters_LoadsOneVersionOrderedByUnWithThatVersionsSynonyms()
    {
        var searcher = await Searcher(ZenrenexVersion.V2025);
        // The source data is ordered by UN. A matter with no synonyms has an empty AllSynonyms.
        Assert.Equal(["1057", "1164"], searcher.SourceData.Select(a => a.Un));
        Assert.Equal(["DIMETHYLKETON", ""], searcher.SourceData.Select(a => a.AllSynonyms));

        // Loading another version replaces the source data; it does not add to it. Version 2023
        // here holds a single matter, which has no synonyms.
        await searcher.EnsureDataLoadedAsync(ZenrenexVersion.V2023);
        var matter = Assert.Single(searcher.SourceData);
        Assert.Equal(("2023", ""), (matter.Version, matter.AllSynonyms));

        // The demo offers only the matters of DemoUnNumbers; a licensed edition all of them.
        StaticConfig.Init(new StaticConfigOptions { RuleType = Constants.RuleTypeZenrenex, AppCodeName = "PellatoTests", AppDisplayName = "Pellato Tests", Version = PellaToVersion.Profi });
        var licensed = new MatterSearcher(TimeSpan.Zero);
        await licensed.EnsureDataLoadedAsync(ZenrenexVersion.V2025);
        // The licensed searcher also loads 1202, which the demo set leaves out.
        Assert.Equal(["1057", "1164", "1202"], licensed.SourceData.Select(a => a.Un));
    }

    [Fact]
    public async Task BasicSearch_MatchesUnNameOrSynonymsAsLiteralTextIgnoringCase()
    {
        var searcher = await Searcher(ZenrenexVersion.V2025);

        // A partial UN text matches, so "105" finds 1057.
        Assert.Equal(["L1057"], await Basic(searcher, SearchMode.Un, "105"));
        Assert.Equal(["L1164"], await Basic(searcher, SearchMode.Name, "benzin"));
        // Name mode ignores synonyms, so "dimethyl" is found only in the NameAndSynonyms mode.
        Assert.Empty(await Basic(searcher, SearchMode.Name, "dimethyl"));
        Assert.Equal(["L1057"], await Basic(searcher, SearchMode.NameAndSynonyms, "dimethyl"));
        // The dot is taken literally. Read as a regular expression, "1.5" would have matched "105"
        // in 1057.
        Assert.Empty(await Basic(searcher, SearchMode.Un, "1.5"));
        // An empty filter returns every matter while ShowAllItemsWhenFilterEmpty is true, and none
        // once it is false.
        Assert.Equal(["L1057", "L1164"], await Basic(searcher, SearchMode.Name, ""));
        searcher.ShowAllItemsWhenFilterEmpty = false;
        Assert.Empty(await Basic(searcher, SearchMode.Name, ""));
    }

    [Fact]
    public async Task AdvancedSearch_JoinsActiveFiltersByAndOr()
    {
        var searcher = await Searcher(ZenrenexVersion.V2025);

        // With And, only 1057 matches both the name and class 3. With Or, 1164 also appears
        // because it matches class 3 alone.
        Assert.Equal(["L1057"], await Advanced(searcher, SearchFilterRelationship.And, (SearchField.Name, "dimethyl"), (SearchField.Class, "3")));
        Assert.Equal(["L1057", "L1164"], await Advanced(searcher, SearchFilterRelationship.Or, (SearchField.Name, "dimethyl"), (SearchField.Class, "3")));
        Assert.Equal(["L1164"], await Advanced(searcher, SearchFilterRelationship.And, (SearchField.UnNumber, "1164"), (SearchField.ClassCode, "FT1")));
        // FT1 belongs only to 1164, so combining it with 1057 under And leaves nothing.
        Assert.Empty(await Advanced(searcher, SearchFilterRelationship.And, (SearchField.UnNumber, "1057"), (SearchField.ClassCode, "FT1")));
        // A filter with null text is inactive, so under And only the UN filter is applied.
        Assert.Equal(["L1164"], await Advanced(searcher, SearchFilterRelationship.And, (SearchField.UnNumber, "1164"), (SearchField.Class, null)));
    }
}
