/*
 * Drives the Nl note screens, the item, entry and existing-note pickers and the address book
 * against a database seeded with way-bill texts and one address. Insert writes a note and then its
 * items under the note's new Id. The tests act through the view models, read rows back through
 * fresh contexts, and take navigation arguments, saved file paths and shown alerts from TestApp.
 * Child screens hand data back through callbacks, so the tests take a recorded callback and call
 * it, or build the child view model from it.
 */
using Data;
using Data.Contexts;
using Data.Models;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

public class DocumentFixture : DatabaseFixture
{
	/// <summary>
	/// The title, the sender label and the missing-number alert are asserted word for word.
	/// SEntryOther3 on page way-bill supplies the (E) text that entries and the printed note show.
	/// </summary>
	protected override void Seed(PellatoContext db)
	{
		db.Lang.AddRange(
			new Lang { Key = "STitle", Page = "way-bill-new", Lang1 = "CZ", Text = "Přepravní doklad" },
			new Lang { Key = "SSender", Page = "way-bill-new", Lang1 = "CZ", Text = "Odesílatel" },
			new Lang { Key = "SAddMessage", Page = "way-bill-new", Lang1 = "CZ", Text = "Vyplňte číslo dokladu" },
			new Lang { Key = "SEntryOther3", Page = "way-bill", Lang1 = "CZ", Text = "(E)" });
		db.NlAdresy.Add(new NlAdresy { Nazev = "Chemie a.s.", Ulice = "Tovární 5", Psc = "530 02", Mesto = "Pardubice" });
	}
}

public class DocumentTests(DocumentFixture fixture) : IClassFixture<DocumentFixture>
{
	private static Nl Insert(Nl nl, params NlItems[] items)
	{
		using var db = DbHelper.GetContext();
		db.Nl.Add(nl);
		// Saving the note first gives it an Id, which is then copied to each item's NlId.
		db.SaveChanges();
		foreach (var item in items)
			item.NlId = nl.Id;
		db.NlItems.AddRange(items);
		db.SaveChanges();
		return nl;
	}

	[Fact]
	public async Task NotesList_ListsUnarchivedRemovesWithItemsAndExportsCmr()
	{
		TestApp.Start(fixture);
		var kept = Insert(new Nl { Cislo = "ND-1" }, new NlItems { Nazev = "BENZIN" });
		var archived = Insert(new Nl { Cislo = "ND-2", Archiv = "1" });
		var vm = new NlDokladyViewModel();
		await vm.InitializeAsync();
		Assert.Contains(vm.Doklady, a => a.Id == kept.Id);
		// Notes with Archiv set to 1 stay hidden until ViewArchived is on. Toggling it reloads the
		// list without being awaited, so the test polls both ways and expects the archived row
		// flagged Archiv.
		Assert.DoesNotContain(vm.Doklady, a => a.Id == archived.Id);
		vm.ViewArchived = true;
		await DocMatters.Until(() => vm.Doklady.Any(a => a.Id == archived.Id));
		Assert.Contains(vm.Doklady, a => a.Id == archived.Id && a.Archiv);
		vm.ViewArchived = false;
		await DocMatters.Until(() => vm.Doklady.Any(a => a.Id == kept.Id) && !vm.Doklady.Any(a => a.Id == archived.Id));
		Assert.DoesNotContain(vm.Doklady, a => a.Id == archived.Id);

		vm.SelectedDoklad = vm.Doklady.First(a => a.Id == kept.Id);
		await vm.CmrPdfCommand.ExecuteAsync(null);
		// The CMR export text must contain CMR followed by the note's Cislo.
		Assert.Contains("CMR ND-1", File.ReadAllText(TestApp.FileHandler.LastSaved!));

		await vm.RemoveDokladCommand.ExecuteAsync(vm.SelectedDoklad);
		using var db = DbHelper.GetContext();
		// Removing the note must delete its items too, and drop it from the list.
		Assert.False(db.Nl.Any(a => a.Id == kept.Id));
		Assert.False(db.NlItems.Any(a => a.NlId == kept.Id));
		Assert.DoesNotContain(vm.Doklady, a => a.Id == kept.Id);
	}

	[Fact]
	public async Task NoteEdit_NewNoteIsInsertedSavedAndPrintedWithItsTexts()
	{
		TestApp.Start(fixture);
		var finished = 0;
		int count() { using var db = DbHelper.GetContext(); return db.Nl.Count(); }
		var before = count();
		var vm = new NlDokladViewModel(() => finished++);
		// Initializing a new note already inserts one Nl row. The test takes its Id as the highest
		// Id, which holds because tests never run in parallel.
		await vm.InitializeAsync();
		Assert.Equal(before + 1, count());
		long id;
		using (var db = DbHelper.GetContext())
			id = db.Nl.Max(a => a.Id);

		// Saving without a document number shows only the SAddMessage text, and the finish
		// callback stays at 0.
		await vm.SaveCommand.ExecuteAsync(null);
		Assert.Equal("Vyplňte číslo dokladu", TestApp.AlertsService.Shown.Single());
		Assert.Equal(0, finished);

		vm.CisloDokladu = "ND-7";
		vm.Sender = vm.Addresses.Single(a => a.Nazev == "Chemie a.s.");
		vm.T1licplateC = "1A2 3456";
		vm.T1weightC = 12000;
		await vm.AddItemCommand.ExecuteAsync(null);
		var addItem = TestApp.Navigator.Last("PushNlDokladAddItemAsync");
		// The add-item screen gets the note Id as its second argument and a callback as its first.
		// Calling that callback stands in for the child screen returning an item with its matter.
		Assert.Equal((int)id, addItem[1]);
		((Action<NlItemsWithMatterDto>)addItem[0]!)(new NlItemsWithMatterDto
		{
			NlItems = new NlItems { NlId = id, Nazev = "BENZIN", DruhObalu = "sud", Text = "SEntryOther3", TextLang = "CZ" },
			Matter = DocMatters.Benzin()
		});
		// Now the save passes, runs the finish callback once and pops this view model.
		await vm.SaveCommand.ExecuteAsync(null);

		Assert.Equal(1, finished);
		Assert.Same(vm, TestApp.Navigator.Last("PopAsync")[0]);
		using (var db = DbHelper.GetContext())
		{
			var nl = db.Nl.Single(a => a.Id == id);
			// T1licplateC and T1weightC must be stored in D1SpzTv and D1HmotnostV.
			Assert.Equal(("ND-7", vm.Sender.Id, "1A2 3456", 12000m), (nl.Cislo, nl.OdesilatelId!.Value, nl.D1SpzTv, nl.D1HmotnostV!.Value));
		}

		await vm.ExportPdfCommand.ExecuteAsync(null);
		Assert.EndsWith($"Přepravní doklad {id}.pdf", TestApp.FileHandler.LastSaved);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		// The PDF must hold the template title, the sender joined as name, street, postcode and
		// city, the vehicle data, the matter's UN and name, and the item's entry text, looked up
		// from its Text key in CZ.
		foreach (var expected in new[] { "Přepravní doklad", "ND-7", "Odesílatel", "Chemie a.s., Tovární 5, 530 02 Pardubice", "1A2 3456", "12000", "1164", "BENZIN", "(E)" })
			Assert.Contains(expected, text);
		// The CMR DOCX export must also carry the sender's name.
		await vm.CmrExportDocxCommand.ExecuteAsync(null);
		Assert.Contains("Chemie a.s.", File.ReadAllText(TestApp.FileHandler.LastSaved!));
	}

	[Fact]
	public async Task AddItem_SavesNewItemAndEditKeepsStoredName()
	{
		TestApp.Start(fixture);
		var nl = Insert(new Nl { Cislo = "ND-3" });
		var benzin = DocMatters.Benzin();
		var returned = new List<NlItemsWithMatterDto>();
		var vm = new NlDokladAddItemViewModel(returned.Add, (int)nl.Id);
		await vm.InitializeAsync();
		vm.CurrentZenrenex = benzin;
		vm.Quantity = 4;
		vm.Weight = 80;
		// Saving stores the row and also passes it to the callback together with the same matter
		// instance.
		await vm.SaveCommand.ExecuteAsync(null);

		var item = returned.Single().NlItems;
		Assert.Same(benzin, returned[0].Matter);
		using (var db = DbHelper.GetContext())
		{
			var row = db.NlItems.Single(a => a.NlId == nl.Id);
			Assert.Equal((1164, "BENZIN", 4, 80m), (row.LatkaId!.Value, row.Nazev, row.PocetKs!.Value, row.Hmotnost!.Value));
		}

		using (var db = DbHelper.GetContext())
		{
			// Renaming the stored row behind the view model checks that editing loads the name
			// from the row, not from the matter.
			db.NlItems.Single(a => a.Id == item.Id).Nazev = "BENZIN, směs";
			db.SaveChanges();
		}
		vm = new NlDokladAddItemViewModel(returned.Add, (int)nl.Id, item.Id);
		await vm.InitializeAsync();
		Assert.Equal(("BENZIN, směs", 4), (vm.ItemName, vm.Quantity));
		vm.Quantity = 5;
		// The edit must update the count and keep the stored name, and the single row shows that
		// no second item was inserted.
		await vm.SaveCommand.ExecuteAsync(null);
		using (var db = DbHelper.GetContext())
			Assert.Equal((5, "BENZIN, směs"), db.NlItems.Where(a => a.NlId == nl.Id).Select(a => new ValueTuple<int, string>(a.PocetKs!.Value, a.Nazev!)).Single());
	}

	[Fact]
	public async Task AddCurrentMatter_ToNewNoteThenToTheExistingOne()
	{
		TestApp.Start(fixture);
		var benzin = DocMatters.Benzin();
		var vm = new NlDokladAddExistingViewModel(benzin);
		await vm.InitializeAsync();
		// Validated stays false until a number is given, and typing a new number turns
		// CreateNewDoklad on.
		Assert.False(vm.Validated);
		vm.NewDokladCislo = "ND-9";
		Assert.True(vm.Validated && vm.CreateNewDoklad);
		await vm.SaveCommand.ExecuteAsync(null);

		vm = new NlDokladAddExistingViewModel(benzin);
		await vm.InitializeAsync();
		vm.SelectedDoklad = vm.Doklady.Single(a => a.Cislo == "ND-9");
		// Choosing an existing note turns CreateNewDoklad off, so the second save appends to ND-9
		// rather than creating another note.
		Assert.False(vm.CreateNewDoklad);
		await vm.SaveCommand.ExecuteAsync(null);

		using var db = DbHelper.GetContext();
		var nl = db.Nl.Single(a => a.Cislo == "ND-9");
		var items = db.NlItems.Where(a => a.NlId == nl.Id).ToList();
		// Two rows: one from creating the note and one from appending to it.
		Assert.Equal(2, items.Count);
		Assert.All(items, a => Assert.Equal((1164, "BENZIN"), (a.LatkaId!.Value, a.Nazev)));
	}

	[Fact]
	public async Task Entries_SaveChosenEntryAndReopenWithIt()
	{
		TestApp.Start(fixture);
		var item = new NlItems { Nazev = "BENZIN" };
		Insert(new Nl { Cislo = "ND-4" }, item);
		var vm = new NlDokladAddEntryViewModel(item);
		await vm.InitializeAsync();
		Assert.Equal(47, vm.Entries.Count);
		// An item without a stored Text starts on the SEntryNoEntry entry.
		Assert.Equal("SEntryNoEntry", vm.SelectedEntry!.Code);
		// Every language offered is one the entry's words are stored in, so the note prints it.
		Assert.DoesNotContain(vm.Languages, a => a.Code == LanguageCode.SystemDefault);

		vm.SelectedEntry = vm.Entries.Single(a => a.Code == "SEntryOther3");
		// An entry's Title is its word from page way-bill, here the seeded (E).
		Assert.Equal("(E)", vm.SelectedEntry.Title);
		await vm.SaveCommand.ExecuteAsync(null);
		NlItems row;
		using (var db = DbHelper.GetContext())
			row = db.NlItems.Single(a => a.Id == item.Id);
		// Saving stores the entry code in Text, the position BetweenUnAndName in TextNad and the
		// chosen language in TextLang.
		Assert.Equal(("SEntryOther3", "BetweenUnAndName", "CZ"), (row.Text, row.TextNad, row.TextLang));

		// Reopening with the saved row must select the stored entry again.
		vm = new NlDokladAddEntryViewModel(row);
		await vm.InitializeAsync();
		Assert.Equal("SEntryOther3", vm.SelectedEntry!.Code);

		// The entry's language is kept when the row is reopened, not replaced by the UI language.
		vm.SelectedLang = vm.Languages.Single(a => a.Code == LanguageCode.EN);
		await vm.SaveCommand.ExecuteAsync(null);
		vm = new NlDokladAddEntryViewModel(row);
		await vm.InitializeAsync();
		Assert.Equal(LanguageCode.EN, vm.SelectedLang!.Code);
	}

	[Fact]
	public async Task AddressBook_AddEditAndRemove()
	{
		TestApp.Start(fixture);
		var list = new NlAdresyViewModel();
		await list.InitializeAsync();
		list.AddAddressCommand.Execute(null);
		// Adding opens the address screen with a callback as its only argument. The test builds
		// the screen from that callback, so saving reports the new address back to the list.
		var added = new NlAdresaViewModel((Action<NlAdresy>)TestApp.Navigator.Last("PushNlAdresaAsync")[0]!);
		added.Address.Nazev = "Doprava s.r.o.";
		added.Address.Ico = "12345678";
		added.Address.Fax = "466 111 222";
		await added.SaveCommand.ExecuteAsync(null);
		// Saving pops the address screen, and through the callback the list then holds the new
		// address.
		Assert.Same(added, TestApp.Navigator.Last("PopAsync")[0]);
		var address = list.Addresses.Single(a => a.Nazev == "Doprava s.r.o.");

		// Passing an existing address loads all its fields into the edit, including Fax.
		var edit = new NlAdresaViewModel(_ => { }, address);
		Assert.Equal("466 111 222", edit.Address.Fax);
		edit.Address.Ulice = "Nová 1";
		await edit.SaveCommand.ExecuteAsync(null);
		using (var db = DbHelper.GetContext())
			Assert.Equal(("Nová 1", "12345678", "466 111 222"), db.NlAdresy.Where(a => a.Id == address.Id).Select(a => new ValueTuple<string, string, string>(a.Ulice!, a.Ico!, a.Fax!)).Single());

		// Removing must delete the row and drop the address from the list.
		await list.RemoveAddressCommand.ExecuteAsync(address);
		using (var db = DbHelper.GetContext())
			Assert.False(db.NlAdresy.Any(a => a.Id == address.Id));
		Assert.DoesNotContain(address, list.Addresses);
	}
}
