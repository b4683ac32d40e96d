/*
 * Tests the under-limit calculator in PodlimitViewModel, the UnderLimit point rule and the
 * CommonLoad check. DocMatters puts matters into the IMatterSearcher source data, where preloaded
 * items find them by id. The tests add them after TestApp.Start and before building the view
 * model. Points are the amount times a factor set by the matter's transport category, and a
 * category 0 matter makes the exemption impossible. PodlimitFixture seeds only the words that the
 * verdicts and exports show.
 */
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Processors;
using Logic.Services.Cryptography;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

/// <summary>Matters put into the searcher's source data, as the main window's load leaves them.</summary>
public static class DocMatters
{
	/// <summary>
	/// Builds the matter in the preferred version with an encrypted Czech name and registers it
	/// with the searcher. The id is what preloaded items give as LatkaId.
	/// </summary>
	public static DecryptableZenrenex Add(long id, string un, string name, string p3a, string p3b, string p5, string p15)
	{
		var matter = DecryptableZenrenex.FromZenrenex(new Zenrenex
		{
			Id = id, Un = un, P3a = p3a, P3b = p3b, P4 = "II", P5 = p5, P15 = p15,
			Version = Logic.Helpers.DI.Resolve<Logic.Features.Settings.IAppSettings>().GetPrefferedVersion().Code,
			Cz = new AesCryptor().Encrypt(name)
		});
		Logic.Helpers.DI.Resolve<IMatterSearcher>().SourceData.Add(matter);
		return matter;
	}

	/// <summary>
	/// The last argument is the transport category: 2 for petrol and 1 for the explosive.
	/// </summary>
	public static DecryptableZenrenex Benzin() => Add(1164, "1164", "BENZIN", "3", "F1", "3", "2");
	public static DecryptableZenrenex Explosive() => Add(81, "0004", "PIKRAN AMONNÝ", "1", "1.1D", "1", "1");

	/// <summary>
	/// Polls every 25 ms, at most 200 times, and returns without failing, so the caller's asserts
	/// report a condition that never held.
	/// </summary>
	public static async Task Until(Func<bool> condition)
	{
		for (var i = 0; i < 200 && !condition(); i++)
			await Task.Delay(25);
	}
}

public class PodlimitFixture : DatabaseFixture
{
	protected override void Seed(PellatoContext db)
	{
		// The podlimit keys carry the rule type's text as a suffix, while the spol-nakl keys do
		// not.
		var rule = Constants.RuleTypeZenrenex.Text;
		db.Lang.AddRange(
			new Lang { Key = "STitle" + rule, Page = "podlimit", Lang1 = "CZ", Text = "Podlimitní množství" },
			new Lang { Key = "SPossible" + rule, Page = "podlimit", Lang1 = "CZ", Text = "Lze přepravit podle 1.1.3.6" },
			new Lang { Key = "SImpossible" + rule, Page = "podlimit", Lang1 = "CZ", Text = "Nelze přepravit podle 1.1.3.6" },
			new Lang { Key = "SAllowed", Page = "spol-nakl", Lang1 = "CZ", Text = "Společná nakládka povolena" },
			new Lang { Key = "SDeny", Page = "spol-nakl", Lang1 = "CZ", Text = "Společná nakládka zakázána" });
	}
}

public class PodlimitTests(PodlimitFixture fixture) : IClassFixture<PodlimitFixture>
{
	[Fact]
	public async Task Calculator_AddedMatterWithAmount_SumsCategoryAndExportsTheVerdict()
	{
		TestApp.Start(fixture);
		var benzin = DocMatters.Benzin();
		var vm = new PodlimitViewModel(LanguageCode.CZ);
		await vm.InitializeAsync();

		await vm.AddMatterCommand.ExecuteAsync(benzin);
		vm.Matters[0].Amount = 100;
		// Setting Amount recalculates in the background, so the test waits for the sum; 100 of
		// category 2 counts 300.
		await DocMatters.Until(() => !vm.IsBusy && vm.Sum == 300);

		Assert.Equal(300, vm.Sum);
		// CategorySums is indexed by category, so index 2 holds petrol's points.
		Assert.Equal(300, vm.CategorySums[2].Sum);
		// 300 points is under the limit, and petrol alone has no common-load denial, so the export
		// shows both positive verdicts.
		Assert.True(vm.Possible);
		await vm.ExportPdfCommand.ExecuteAsync(null);
		Assert.EndsWith("Podlimitní množství.pdf", TestApp.FileHandler.LastSaved);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		Assert.Contains("Lze přepravit podle 1.1.3.6", text);
		Assert.Contains("Společná nakládka povolena", text);
		Assert.Contains(": 300", text);
	}

	[Fact]
	public async Task PreloadedItems_CheckCommonLoadAndCategoryZeroBlocksTheExemption()
	{
		TestApp.Start(fixture);
		DocMatters.Benzin();
		DocMatters.Explosive();
		// A category 0 matter with id 1, used by the second case below.
		DocMatters.Add(1, "1380", "EMULZE", "5.1", "O2", "5.1", "0");

		// 0.1 m3 of petrol is 100 L (×3), 5 kg of UN 0004 counts ×50; explosives and petrol may not be loaded together.
		var vm = new PodlimitViewModel(LanguageCode.CZ, [
			new ChlItems { LatkaId = 1164, Pocet = 0.1m, Unit = "m3" },
			new ChlItems { LatkaId = 81, Pocet = 5, Unit = "Kg" }]);
		await vm.InitializeAsync();
		Assert.Equal(550, vm.Sum);
		Assert.False(vm.IsCommonLoadAllowed);
		Assert.Equal("Společná nakládka zakázána", vm.CommonLoadStatusText);

		// A category 0 matter has no limit: other matters' points must not make the exemption possible.
		// Its -1 marker is no points: the sums hold only the petrol's 300.
		vm = new PodlimitViewModel(LanguageCode.CZ, [new NlItems { LatkaId = 1, Hmotnost = 1 }, new NlItems { LatkaId = 1164, Objem = 0.1m }]);
		await vm.InitializeAsync();
		Assert.Equal((300, 0), (vm.Sum, vm.CategorySums[0].Sum));
		Assert.False(vm.Possible);
		Assert.Equal("Nelze přepravit podle 1.1.3.6", vm.PossibleTitle);

		// 1000 points is still under the limit.
		DocMatters.Add(1990, "1990", "NAFTA", "3", "F1", "3", "3");
		vm = new PodlimitViewModel(LanguageCode.CZ, [new NlItems { LatkaId = 1990, Objem = 1m }]);
		await vm.InitializeAsync();
		// Objem 1 becomes 1000 L, times 1 for category 3, and Possible still holds at exactly that
		// sum.
		Assert.Equal(1000, vm.Sum);
		Assert.True(vm.Possible);
	}

	[Fact]
	public async Task PreloadedItems_ExportPrintsARowPerMatter()
	{
		TestApp.Start(fixture);
		DocMatters.Benzin();
		DocMatters.Explosive();
		var vm = new PodlimitViewModel(LanguageCode.CZ, [
			new ChlItems { LatkaId = 1164, Pocet = 0.1m, Unit = "m3" },
			new ChlItems { LatkaId = 81, Pocet = 5, Unit = "Kg" }]);
		await vm.InitializeAsync();

		await vm.ExportDocxCommand.ExecuteAsync(null);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		// A row's cells in layout order: UN, name, class, classification code, transport category, packing group, amount, unit.
		Assert.Contains(string.Join(Environment.NewLine, "1164", "BENZIN", "3", "F1", "2", "II", "100", "L"), text);
		// The explosive keeps its Kg, while petrol's 0.1 m3 is printed as 100 L.
		Assert.Contains(string.Join(Environment.NewLine, "0004", "PIKRAN AMONNÝ", "1", "1.1D", "1", "II", "5", "Kg"), text);
	}

	/// <summary>
	/// For an amount of 10, category 1 depends on the UN number (×20 or ×50), category 2 gives 30,
	/// 3 gives 10 and 4 gives 0. Category 0 gives the -1 marker, and a negative amount gives 0.
	/// </summary>
	[Theory]
	[InlineData("1", "0082", 10, 200)]
	[InlineData("1", "0083", 10, 500)]
	[InlineData("2", "1164", 10, 30)]
	[InlineData("3", "1990", 10, 10)]
	[InlineData("4", "1990", 10, 0)]
	[InlineData("0", "1380", 10, -1)]
	[InlineData("3", "1990", -5, 0)]
	public void UnderLimit_MultipliesByCategory(string category, string un, decimal amount, decimal points)
	{
		Assert.Equal(points, UnderLimit.Calculate(category, un, amount));
	}

	/// <summary>
	/// 1.1D may load with 1.4S but not with 1.1A or class 3, while classes 3 and 8 load together.
	/// </summary>
	[Theory]
	[InlineData("1", "1.1D", "1", "1.4S", false)]
	[InlineData("1", "1.1D", "1", "1.1A", true)]
	[InlineData("1", "1.1D", "3", "3", true)]
	[InlineData("3", "3", "8", "8", false)]
	public void CommonLoad_RunCheck_FindsDenials(string p5a, string codeA, string p5b, string codeB, bool denied)
	{
		TestApp.Start(fixture);
		var check = new CommonLoad();
		// P3a is set to the first character of the given P5.
		check.AddMatter(new Zenrenex { Un = "0001", P3a = p5a[..1], P3b = codeA, P5 = p5a }, 1);
		check.AddMatter(new Zenrenex { Un = "0002", P3a = p5b[..1], P3b = codeB, P5 = p5b }, 2);
		// RunCheck compares the added matters, and DenialExists then tells whether any pair was
		// denied.
		check.RunCheck();
		Assert.Equal(denied, check.DenialExists());
	}
}
