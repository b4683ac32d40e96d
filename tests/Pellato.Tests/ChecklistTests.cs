/*
 * Exercises the checklist screens against a seeded database. ChecklistFixture stores a title
 * template and one Md linked to UN 1164, and each test inserts Chl rows with their ChlItems
 * through Insert before it drives the view models. Every test first calls TestApp.Start with the
 * fixture. It then reads back through fresh contexts what the view models wrote, and reads
 * navigation arguments, saved file paths and alert answers from TestApp. Items move between
 * ChecklistViewModel and ChecklistAddViewModel: the test builds the picker from the arguments
 * recorded for PushChecklistAddAsync, and the parent gets the list back through the recorded
 * callback.
 */
using Data;
using Data.Contexts;
using Data.Models;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.HelperModels.Enums;
using Logic.Helpers;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

public class ChecklistFixture : DatabaseFixture
{
	/// <summary>
	/// The STitlePrint template for page checklist in CZ gives the PDF title. The Md numbered M
	/// 330, tied to UN 1164 and state CZ, is the one the edit test expects in vm.Mds once a UN 1164
	/// item is added.
	/// </summary>
	protected override void Seed(PellatoContext db)
	{
		db.Lang.Add(new Lang { Key = "STitlePrint", Page = "checklist", Lang1 = "CZ", Text = "Kontrolní list č. {0}" });
		var md = new Md { Version = ZenrenexVersion.Latest.Code, Cislo = "M 330" };
		db.Md.Add(md);
		// This save assigns md.Id, which both child rows need as MdId; the base fixture saves the
		// child rows after Seed returns.
		db.SaveChanges();
		db.MdLatky.Add(new MdLatky { MdId = md.Id, Un = "1164" });
		db.MdStaty.Add(new MdStaty { MdId = md.Id, Stat = "CZ" });
	}
}

public class ChecklistTests(ChecklistFixture fixture) : IClassFixture<ChecklistFixture>
{
	/// <summary>
	/// Saves the checklist first so its generated Id exists, copies that Id into every item's
	/// ChlId, then saves the items and returns the same chl with its Id filled. With no items the
	/// second save writes nothing.
	/// </summary>
	private static Chl Insert(Chl chl, params ChlItems[] items)
	{
		using var db = DbHelper.GetContext();
		db.Chl.Add(chl);
		db.SaveChanges();
		foreach (var item in items)
			item.ChlId = chl.Id;
		db.ChlItems.AddRange(items);
		db.SaveChanges();
		return chl;
	}

	[Fact]
	public async Task ChecklistsList_NewestFirstExportsAndRemovesWithItems()
	{
		TestApp.Start(fixture);
		var older = Insert(new Chl { Place = "Brno" });
		var newer = Insert(new Chl { Place = "Kolín", TranType = "K" }, new ChlItems { Un = "1164", Pocet = 20, Unit = "L" });
		var vm = new ChecklistsViewModel();
		await vm.InitializeAsync();
		// The list must place the checklist inserted second ahead of the one inserted first.
		Assert.True(vm.Checklists.IndexOf(vm.Checklists.Single(a => a.Id == newer.Id)) < vm.Checklists.IndexOf(vm.Checklists.Single(a => a.Id == older.Id)));

		var chl = vm.Checklists.Single(a => a.Id == newer.Id);
		await vm.ExportPdfCommand.ExecuteAsync(chl);
		// The file name and the printed title both carry the Id padded to six digits after CL, so
		// Id 42 gives CL000042. The title is the seeded template with {0} filled.
		Assert.EndsWith($"Kontrolní list CL{newer.Id:000000}.pdf", TestApp.FileHandler.LastSaved);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		Assert.Contains($"Kontrolní list č. CL{newer.Id:000000}", text);
		Assert.Contains("Kolín", text);
		Assert.Contains("20 [UN 1164 (20 L)]", text);

		await vm.RemoveChecklistCommand.ExecuteAsync(chl);
		using var db = DbHelper.GetContext();
		// Removal must delete the checklist row and every one of its item rows, checked through a
		// new context so no tracked entity hides the result.
		Assert.False(db.Chl.Any(a => a.Id == newer.Id) || db.ChlItems.Any(a => a.ChlId == newer.Id));
		Assert.DoesNotContain(chl, vm.Checklists);
		await vm.AddChecklistCommand.ExecuteAsync(null);
		// Adding with a null parameter must record exactly one argument on the last
		// PushChecklistAsync call.
		Assert.Single(TestApp.Navigator.Last("PushChecklistAsync"));
	}

	[Fact]
	public async Task ChecklistEdit_NewIsInsertedSavedLockedAndTurnedIntoANote()
	{
		TestApp.Start(fixture);
		var benzin = DocMatters.Benzin();
		var callbacks = 0;
		// The callback counts how often the view model reports completion; after save and exit it
		// must have run once.
		var vm = new ChecklistViewModel(() => { callbacks++; return Task.CompletedTask; });
		// Initializing a new checklist already stores a Chl row, whose Id vm.ChecklistId exposes.
		await vm.InitializeAsync();
		Chl chl;
		using (var db = DbHelper.GetContext())
			chl = db.Chl.Single(a => a.Id == vm.ChecklistId);

		vm.Place = "Praha";
		vm.Licplate1 = "5A1 2345";
		vm.PreprKus = true;
		vm.LimitYes = true;
		await vm.EditItemsCommand.ExecuteAsync(null);
		var push = TestApp.Navigator.Last("PushChecklistAddAsync");
		// The recorded arguments are, in order, the current items, the action that hands a new
		// list back to the parent, and a third action.
		var picker = new ChecklistAddViewModel((IEnumerable<ChecklistItemDto>)push[0]!, (Action<IEnumerable<ChecklistItemDto>>)push[1]!, (Action)push[2]!);
		await picker.AddToItemsCommand.ExecuteAsync(benzin);
		// After CleanupAsync the parent's Items holds the picked matter, which the next lines
		// change.
		await picker.CleanupAsync();
		vm.Items[0].Unit = ChecklistUnit.m3;
		vm.Items[0].Pocet = 2;
		Assert.Equal(2, vm.PocetSum);
		// Mds is filled without being awaited here, so the test polls until it is non-empty; only
		// the seeded M 330 matches UN 1164.
		await DocMatters.Until(() => vm.Mds.Count > 0);
		Assert.Equal("M 330", vm.Mds.Single().Cislo);
		// Locking before the save is what lets the reopened checklist report IsLocked.
		vm.LockCommand.Execute(null);
		await vm.SaveCommand.ExecuteAsync(null);
		Assert.Same(vm, TestApp.Navigator.Last("PopAsync")[0]);
		// Once saved, BeforeExitAsync must return false, and by then the completion callback has
		// run exactly once.
		Assert.False(await vm.BeforeExitAsync());
		Assert.Equal(1, callbacks);

		using (var db = DbHelper.GetContext())
		{
			chl = db.Chl.Single(a => a.Id == chl.Id);
			// Licplate1 is stored as Licplate. TranType comes out as K although the test never
			// sets it, and Under must hold a value.
			Assert.Equal(("Praha", "5A1 2345", "K", true), (chl.Place, chl.Licplate, chl.TranType, chl.Under!.Value));
			// The m3 enum value is stored as the text m3, the count as 2, and PocetN stays false
			// for this item.
			Assert.Equal(("1164", 2m, "m3", false), db.ChlItems.Where(a => a.ChlId == chl.Id).Select(a => new ValueTuple<string, decimal, string, bool>(a.Un!, a.Pocet!.Value, a.Unit!, a.PocetN)).Single());
		}

		vm = new ChecklistViewModel(chl, () => Task.CompletedTask);
		await vm.InitializeAsync();
		// Reopening from the stored Chl must restore the lock, both flags, the one item and the
		// one matching Md.
		Assert.True(vm.IsLocked && vm.PreprKus && vm.LimitYes);
		Assert.Equal(("Praha", 1, 1), (vm.Place, vm.Items.Count, vm.Mds.Count));
		await vm.CreateDokladCommand.ExecuteAsync(null);
		// The second argument recorded for PushNlDokladAsync is the new Nl; its Id must be written
		// back to the checklist as NlId.
		var nl = (Nl)TestApp.Navigator.Last("PushNlDokladAsync")[1]!;
		using (var db = DbHelper.GetContext())
		{
			Assert.Equal((int)nl.Id, db.Chl.Single(a => a.Id == chl.Id).NlId);
			var item = db.NlItems.Single(a => a.NlId == nl.Id);
			// 2 m3 on the checklist is 2 m3 of volume on the note.
			Assert.Equal((1164, "BENZIN", 2m), (item.LatkaId!.Value, item.Nazev, item.Objem!.Value));
		}
	}

	[Fact]
	public async Task ItemsPicker_AsksBeforeANoTransportMatterAndHandsBackTheList()
	{
		TestApp.Start(fixture);
		// The matter is flagged ZenrenexDenied, so adding it raises a confirmation alert.
		var denied = DocMatters.Add(2, "1798", "ZAKÁZANÁ LÁTKA", "1", "1", "1", "0");
		denied.ZenrenexDenied = true;
		// Two items with counts 5 and 3, so PocetSum starts at 8.
		var chl = Insert(new Chl(), new ChlItems { Un = "1164", LatkaId = 1164, Pocet = 5, Unit = "Kg" }, new ChlItems { Un = "1990", LatkaId = 1990, Pocet = 3, Unit = "L" });
		var parent = new ChecklistViewModel(chl, () => Task.CompletedTask);
		await parent.InitializeAsync();
		Assert.Equal(8, parent.PocetSum);
		await parent.EditItemsCommand.ExecuteAsync(null);
		var push = TestApp.Navigator.Last("PushChecklistAddAsync");
		var vm = new ChecklistAddViewModel((IEnumerable<ChecklistItemDto>)push[0]!, (Action<IEnumerable<ChecklistItemDto>>)push[1]!, (Action)push[2]!);
		await vm.InitializeAsync();

		// With the alert answered no, the denied matter is not added and the two items stay;
		// answered yes, it is added as a third.
		TestApp.AlertsService.Answer = false;
		await vm.AddToItemsCommand.ExecuteAsync(denied);
		Assert.Equal(2, vm.Items.Count);
		TestApp.AlertsService.Answer = true;
		await vm.AddToItemsCommand.ExecuteAsync(denied);
		vm.RemoveFromItemsCommand.Execute(vm.Items.Single(a => a.Un == "1990"));
		// Cleanup hands the list back: 1164 kept, 1990 removed, 1798 appended last with PocetN
		// true and no count, so the sum drops to 5.
		await vm.CleanupAsync();

		Assert.Equal(["1164", "1798"], parent.Items.Select(a => a.Un));
		Assert.Equal(("ZAKÁZANÁ LÁTKA", true), (parent.Items[1].Nazev, parent.Items[1].PocetN));
		// The sum follows the items handed back.
		Assert.Equal(5, parent.PocetSum);
	}
}
