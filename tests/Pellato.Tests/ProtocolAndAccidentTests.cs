/*
 * Tests the protocol and accident-report list and edit view models by driving their commands and
 * checking both the database rows and the text of the exported files. Each test calls
 * TestApp.Start with the shared fixture, then seeds rows through a DbHelper context that is
 * disposed before any view model reads, so the rows are already saved. TestApp.Navigator records
 * each navigation call by method name with its arguments, and TestApp.FileHandler.LastSaved holds
 * the path of the last export, which the tests read back as text. The protocol edit test connects
 * the view model's UI data delegates to a plain dictionary that plays the role of the form.
 */
using Data;
using Data.Models;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Localization;
using Logic.Reports;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

/// <summary>
/// An empty subclass gives this test class its own fixture type, so xUnit creates one instance for
/// this class alone.
/// </summary>
public class ProtocolAndAccidentFixture : DatabaseFixture
{
}

public class ProtocolAndAccidentTests(ProtocolAndAccidentFixture fixture) : IClassFixture<ProtocolAndAccidentFixture>
{
	[Fact]
	public async Task ProtocolsList_ExportsByVersionWithValuesAndRemoves()
	{
		TestApp.Start(fixture);
		Prot prot;
		using (var db = DbHelper.GetContext())
		{
			prot = new Prot { Version = "2012", Place = "Ostrava", Licplate = "8T1 0001" };
			db.Prot.Add(prot);
			db.SaveChanges();
			// The value row is added after the first SaveChanges because it needs prot.Id, and the
			// Id exists only once the protocol has been saved.
			db.ProtValues.Add(new ProtValues { ProtId = prot.Id, Field = "tbZavady", Value = "Bez závad" });
			db.SaveChanges();
		}
		var vm = new ProtokolyViewModel();
		await vm.InitializeAsync();
		// The protocol seeded just now has the highest Id, so this checks that InitializeAsync
		// loaded the rows that were already committed.
		Assert.Equal(prot.Id, vm.Protocols.Max(a => a.Id));

		var listed = vm.Protocols.Single(a => a.Id == prot.Id);
		await vm.ExportPdfCommand.ExecuteAsync(listed);
		// The export file name ends with the protocol's Id, so two protocols never share one file
		// name.
		Assert.EndsWith($"Kontrolní protokol {prot.Id}.pdf", TestApp.FileHandler.LastSaved);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		foreach (var expected in new[] { "Ostrava", "8T1 0001", "Zjištěné závady", "Bez závad" })
			Assert.Contains(expected, text);
		// The report type is chosen by version key: "2012" yields ReportProtokol2012 and "SOD1"
		// yields ReportProtokol2022. Both calls pass an empty value list.
		Assert.IsType<ReportProtokol2012>(ProtokolUtils.CreateReportByVersion("2012", prot, [], LanguageCode.CZ));
		Assert.IsType<ReportProtokol2022>(ProtokolUtils.CreateReportByVersion("SOD1", prot, [], LanguageCode.CZ));

		await vm.OpenChecklistCommand.ExecuteAsync(listed);
		// The checklist page receives the Chl as its first argument, and the protocol row then
		// stores that checklist's Id in ChlId.
		var chl = (Chl)TestApp.Navigator.Last("PushChecklistAsync")[0]!;
		using (var db = DbHelper.GetContext())
			Assert.Equal(chl.Id, db.Prot.Single(a => a.Id == prot.Id).ChlId);
		// Removing a protocol deletes its database row and also drops the listed item from
		// vm.Protocols.
		await vm.RemoveProtocolCommand.ExecuteAsync(listed);
		using (var db = DbHelper.GetContext())
			Assert.False(db.Prot.Any(a => a.Id == prot.Id));
		Assert.DoesNotContain(listed, vm.Protocols);
	}

	[Fact]
	public async Task ProtocolEdit_FormValuesSaveReopenPrintAndStayOnSavingAgain()
	{
		TestApp.Start(fixture);
		// The setting is changed before the view model opens, so a new protocol fills tbOrgan from
		// it, as the assertion below checks.
		TestApp.Settings.ProtocolCheckOrgan.Set("Policie ČR, Plzeň");
		// The view's form: its tagged controls, read whole and filled key by key, as ControlLooper does.
		var form = new Dictionary<string, string> { ["tbDopravce"] = "", ["tbOrgan"] = "", ["cbDoklad"] = "0", ["cbDokladZ"] = "0" };
		// GetUiDataAction returns a new copy of the form, so the view model cannot change the form
		// through it. SetUiDataAction writes only keys the form already has and ignores any
		// others.
		ProtokolViewModel Open(ProtokolViewModel vm)
		{
			vm.GetUiDataAction = () => new(form);
			vm.SetUiDataAction = data => { foreach (var key in form.Keys.Where(data.ContainsKey).ToList()) form[key] = data[key]; };
			return vm;
		}
		Prot? saved = null;
		// A new protocol hands the saved Prot to this callback. The test keeps it so it can reopen
		// the same row later.
		var vm = Open(new ProtokolViewModel(a => saved = a));
		await vm.InitializeAsync();
		Assert.Equal(("PCR1", "Policie ČR, Plzeň"), (vm.Specifics!.VersionKey, form["tbOrgan"]));
		vm.Place = "Plzeň";
		(form["tbDopravce"], form["cbDokladZ"]) = ("Dopravce s.r.o.", "1");
		await vm.SaveCommand.ExecuteAsync(null);
		// Saving closes the page, and the view model passes itself to PopAsync.
		Assert.Same(vm, TestApp.Navigator.Last("PopAsync")[0]);

		// The test copies the entered values and then blanks every key, so the reopened page must
		// refill each field from the stored values.
		var entered = new Dictionary<string, string>(form);
		foreach (var key in form.Keys)
			form[key] = "";
		vm = Open(new ProtokolViewModel(_ => { }, saved!));
		await vm.InitializeAsync();
		Assert.Equal(entered, form);
		Assert.Equal("Plzeň", vm.Place);
		await vm.ExportPdfCommand.ExecuteAsync(null);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		// The exported text puts each label and its value on consecutive lines, so expectations
		// are joined with newlines.
		string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);
		Assert.Contains(Lines(Gen.protokol_carrier, "Dopravce s.r.o."), text);
		Assert.Contains(Lines("[  ]", Gen.protokol_itemDocument, "[x]", Gen.protokol_infringement), text);
		Assert.Contains(Lines(Gen.protokol_checkOrgan, "Policie ČR, Plzeň"), text);

		// Saving again must update rather than duplicate. ToDictionary throws on a repeated field,
		// so the equality below only holds when there is exactly one row per field, each with the
		// entered value.
		await vm.SaveCommand.ExecuteAsync(null);
		using var db = DbHelper.GetContext();
		Assert.Equal(entered, db.ProtValues.Where(a => a.ProtId == saved!.Id).ToDictionary(a => a.Field!, a => a.Value!));
	}

	[Fact]
	public async Task AccidentReportsList_ExportsAndRemovesWithItems()
	{
		TestApp.Start(fixture);
		Zon zon;
		using (var db = DbHelper.GetContext())
		{
			zon = new Zon { Firma = "Dopravce s.r.o.", Druh = "S", Reg = "1AB 2345", AMisto = "3", AMistoT = "Hradec Králové" };
			db.Zon.Add(zon);
			db.SaveChanges();
			// The item row is inserted after the header has been saved so that it can take zon.Id.
			db.ZonItems.Add(new ZonItems { ZonId = zon.Id, LatkaId = 1164, Mnozstvi = "200 l" });
			db.SaveChanges();
		}
		var vm = new AccidentReportsViewModel();
		await vm.InitializeAsync();
		var listed = vm.AccidentReports.Single(a => a.Id == zon.Id);

		await vm.ExportDocxCommand.ExecuteAsync(listed);
		Assert.EndsWith($"Zpráva o nehodě {zon.Id}.docx", TestApp.FileHandler.LastSaved);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		Assert.Contains("1AB 2345", text);
		Assert.Contains("Místo/Stát: Hradec Králové", text);

		await vm.RemoveAccidentReportCommand.ExecuteAsync(listed);
		using (var db = DbHelper.GetContext())
			Assert.False(db.Zon.Any(a => a.Id == zon.Id) || db.ZonItems.Any(a => a.ZonId == zon.Id));
		Assert.DoesNotContain(listed, vm.AccidentReports);
	}

	[Fact]
	public async Task AccidentReportEdit_SavesFlagsAndItemsThenReloadsThem()
	{
		TestApp.Start(fixture);
		// The assertion at the end requires the reloaded item's Matter to be this very instance,
		// not just an equal one.
		var benzin = DocMatters.Benzin();
		var finished = 0;
		// The counter records how many times the finish callback runs. One save must run it
		// exactly once.
		var vm = new AccidentReportViewModel(() => finished++);
		await vm.InitializeAsync();
		vm.TransName = "Dopravce s.r.o.";
		vm.Kind = "S";
		vm.RoadReg = "1AB 2345";
		vm.Mistopis2 = true;
		vm.Dead = true;
		vm.DeadCount = 2;
		vm.HurtCount = 3;
		await vm.AddItemCommand.ExecuteAsync(null);
		// AddItem pushes the search view with a callback. Calling that callback with a matter is
		// how a choice is made, and it fills Items[0].
		await ((Func<DecryptableZenrenex, Task>)TestApp.Navigator.Last("PushSearchViewAsync")[0]!)(benzin);
		vm.Items[0].ZonItems.Mnozstvi = "200 l";
		await vm.SaveCommand.ExecuteAsync(null);

		Assert.Equal(1, finished);
		Assert.Same(vm, TestApp.Navigator.Last("PopAsync")[0]);
		// Once the report is saved, BeforeExitAsync returns false.
		Assert.False(await vm.BeforeExitAsync());
		Zon zon;
		using (var db = DbHelper.GetContext())
		{
			zon = db.Zon.OrderBy(a => a.Id).Last();
			// Mistopis2 is stored as "0100", the second character of a four-flag string. DeadCount
			// 2 goes to MrtviP. HurtCount 3 is not stored, so ZraneniP stays null, because Hurt
			// was never set.
			Assert.Equal(("Dopravce s.r.o.", "1AB 2345", "0100", (short?)2, (short?)null), (zon.Firma, zon.Reg, zon.Mistopis, zon.MrtviP, zon.ZraneniP));
			// The chosen matter is stored on the item as LatkaId 1164, together with its quantity.
			Assert.Equal((1164L, "200 l"), db.ZonItems.Where(a => a.ZonId == zon.Id).Select(a => new ValueTuple<long, string>(a.LatkaId!.Value, a.Mnozstvi!)).Single());
		}

		vm = new AccidentReportViewModel(() => { }, zon);
		await vm.InitializeAsync();
		// On reload the flags are rebuilt from the stored values: the "0100" string gives
		// Mistopis2 true, and MrtviP gives Dead true.
		Assert.Equal(("1AB 2345", true, true), (vm.RoadReg, vm.Mistopis2, vm.Dead));
		Assert.Same(benzin, vm.Items.Single().Matter);
	}

	[Fact]
	public async Task AccidentReportEdit_ExportsEnteredFieldsAndItemRows()
	{
		TestApp.Start(fixture);
		var vm = new AccidentReportViewModel(() => { });
		await vm.InitializeAsync();
		(vm.TransName, vm.TransAddress, vm.TransContact, vm.TransPhone) = ("Dopravce s.r.o.", "Nádražní 1, Přerov", "Jan Novák", "+420 581 000 111");
		(vm.Kind, vm.RoadReg, vm.Temp, vm.PopisUdalostiText) = ("S", "1AB 2345", -7, "Převrácená cisterna");
		(vm.Pricina, vm.PricinaText) = ("4", "Náledí na vozovce");
		(vm.DatumDate, vm.DatumTime) = (new DateTime(2024, 3, 14), new DateTime(2000, 1, 1, 14, 30, 0));
		(vm.Dead, vm.DeadCount, vm.Hurt, vm.HurtCount) = (true, 2, true, 3);
		// The two matters are added in this order, so Items[0] and Items[1] below refer to them in
		// that order.
		foreach (var matter in new[] { DocMatters.Benzin(), DocMatters.Explosive() })
		{
			await vm.AddItemCommand.ExecuteAsync(null);
			await ((Func<DecryptableZenrenex, Task>)TestApp.Navigator.Last("PushSearchViewAsync")[0]!)(matter);
		}
		(vm.Items[0].ZonItems.Mnozstvi, vm.Items[0].ZonItems.Material, vm.Items[0].ZonItems.Selhani, vm.Items[0].ZonItems.ZadrProst) = ("200 l", "ocel", "ventil", "cisterna");
		(vm.Items[1].ZonItems.Mnozstvi, vm.Items[1].ZonItems.Material, vm.Items[1].ZonItems.Selhani, vm.Items[1].ZonItems.ZadrProst) = ("5 kg", "lepenka", "obal", "bedna");

		await vm.ExportPdfCommand.ExecuteAsync(null);
		var text = File.ReadAllText(TestApp.FileHandler.LastSaved!);
		// The date and the time are merged into one DateTime and printed with the current
		// culture's ToString. The "(Počet: n)" texts appear because both Dead and Hurt are set.
		foreach (var expected in new[] { "Dopravce s.r.o.", "Nádražní 1, Přerov", "Jan Novák", "+420 581 000 111", "1AB 2345",
			new DateTime(2024, 3, 14, 14, 30, 0).ToString(), "-7", "Převrácená cisterna", "Náledí na vozovce", "(Počet: 2)", "(Počet: 3)" })
			Assert.Contains(expected, text);
		// An item row's cells in layout order: UN, quantity, material, failure, containment.
		Assert.Contains(string.Join(Environment.NewLine, "1164", "200 l", "ocel", "ventil", "cisterna"), text);
		// The second item's row begins with its own UN text, so each item gets its own run of
		// cells.
		Assert.Contains(string.Join(Environment.NewLine, "0004", "5 kg", "lepenka", "obal", "bedna"), text);
	}
}
