/*
 * Tests the settings page: saving preferences to the settings file, restarting after a language
 * change, testing and saving the database connection, and backup and restore. OpenSettings starts
 * TestApp with UserDataFixture, registers test licensing, optionally registers an IAppRestarter,
 * and initializes a fresh SettingsViewModel. Reloaded builds a separate AppSettings over the same
 * settings.xml, so assertions see what was written to disk rather than values held in memory. Any
 * question the page asks is answered by TestApp.AlertsService.Answer, which each test sets before
 * the command that asks it.
 */
using Data;
using Data.Contexts;
using Data.Models;

using Logic.Features.Backup;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using Logic.ViewModels;

using Microsoft.EntityFrameworkCore;

using Xunit;

namespace Pellato.Tests;

/// <summary>
/// One row of each kind of the user's own data: a transport document with an item, a checklist,
/// a protocol and an accident report.
/// </summary>
public class UserDataFixture : DatabaseFixture
{
	/// <summary>
	/// Every seeded row has the fixed Id 1, and the Prot points to the Chl through ChlId 1. This
	/// lets the restore tests collide with rows that are already there.
	/// </summary>
	protected override void Seed(PellatoContext db)
	{
		db.Nl.Add(new Nl { Id = 1, Cislo = "NL-1" });
		db.NlItems.Add(new NlItems { Id = 1, NlId = 1, Nazev = "BENZIN" });
		db.Chl.Add(new Chl { Id = 1, Place = "Praha" });
		db.Prot.Add(new Prot { Id = 1, Version = "PCR1", ChlId = 1 });
		db.Zon.Add(new Zon { Id = 1, Firma = "Firma" });
	}
}

public class SettingsTests(UserDataFixture fixture) : IClassFixture<UserDataFixture>
{
	private async Task<SettingsViewModel> OpenSettings(IAppRestarter? restarter = null)
	{
		TestApp.Start(fixture);
		TestLicensing.Register();
		// The restarter is registered after TestApp.Start and only when one is given. Without one,
		// no IAppRestarter is registered here.
		if (restarter is not null)
			DI.RegisterSingleton(restarter);
		var vm = new SettingsViewModel();
		await vm.InitializeAsync();
		return vm;
	}

	/// <summary>The settings as the next start reads them from the file.</summary>
	private static AppSettings Reloaded()
	{
		// A new store over the same file path means the values come from the file, not from the
		// running TestApp.Settings.
		var settings = new AppSettings(new XmlSettingsStore(Path.Combine(TestApp.Folder, "settings.xml"), DI.GetLogger<XmlSettingsStore>()),
			DI.Resolve<IResultErrorHandler>(), DI.GetLogger<AppSettings>());
		settings.Load(_ => { });
		return settings;
	}

	#region Settings

	[Fact]
	public async Task EditedSettings_AreSavedAndTheThemeGoesToTheThemer()
	{
		var vm = await OpenSettings();
		Assert.Equal(Language.Czech, vm.UiLanguage.Value);
		Assert.Equal(ProtokolSpecifics.Pcr1, vm.ProtocolVersion.Value);

		vm.UiLanguage.Value = Language.German;
		await vm.UiLanguage.SaveCommand.ExecuteAsync(null);
		vm.ProtocolVersion.Value = ProtokolSpecifics.Sod1;
		vm.ProtocolVersion.SaveCommand.Execute(null);
		vm.ChecklistNumberPrefix.Value = "KL";
		vm.ChecklistNumberPrefix.SaveCommand.Execute(null);
		vm.ChangeThemeCommand.Execute(ThemeOption.Dark);

		// This preference is set through TestApp.Settings rather than the page, and the reloaded
		// file still contains it.
		TestApp.Settings.SetPrefferedVersion(ZenrenexVersion.V2003);

		var saved = Reloaded();
		Assert.Same(ZenrenexVersion.V2003, saved.GetPrefferedVersion());
		Assert.Equal(LanguageCode.DE, saved.PrefferedLanguage.Value);
		Assert.Equal("SOD1", saved.ProtocolDefaultVersion.Value);
		Assert.Equal("KL", saved.ChecklistNumberPrefix.Value);
		// The only alert shown during these saves is the restart-required text.
		Assert.Equal(Gen.settings_restartRequiredText, TestApp.AlertsService.Shown.Single());
		Assert.Equal(ThemeOption.Dark, DI.Resolve<IThemer>().GetCurrentTheme());
		Assert.Equal(ThemeOption.Dark, vm.SelectedThemeOption);
	}

	[Fact]
	public async Task LanguageChange_QuitsOnlyWhereSupportedAndAccepted()
	{
		var restarter = new Restarter { Supported = true };
		var vm = await OpenSettings(restarter);

		// When the question is declined, nothing quits, but the new language is still written to
		// the file.
		TestApp.AlertsService.Answer = false;
		vm.UiLanguage.Value = Language.English;
		await vm.UiLanguage.SaveCommand.ExecuteAsync(null);
		Assert.Equal(0, restarter.Quits);
		Assert.Equal(LanguageCode.EN, Reloaded().PrefferedLanguage.Value);

		TestApp.AlertsService.Answer = true;
		vm.UiLanguage.Value = Language.Polish;
		await vm.UiLanguage.SaveCommand.ExecuteAsync(null);
		// Accepting the question with quitting supported calls Quit exactly once.
		Assert.Equal(1, restarter.Quits);
	}

	[Fact]
	public async Task TestConnection_AllowsSavingOnlyAfterTheServerAnswers()
	{
		var vm = await OpenSettings();
		vm.DbName = fixture.ConnectionString.Database;

		await vm.TestConnectionCommand.ExecuteAsync(null);
		// A successful test enables saving with no alert. Changing the port afterwards disables
		// saving again, so saving needs a test of the current values.
		Assert.True(vm.CanSaveDbSettings);
		Assert.Empty(TestApp.AlertsService.Shown);
		vm.DbPort = 5499;
		Assert.False(vm.CanSaveDbSettings);

		vm.DbHost = "localhost";
		// The connection to localhost on port 5499 fails. It shows one alert, keeps saving
		// disabled and clears IsBusy.
		await vm.TestConnectionCommand.ExecuteAsync(null);
		Assert.False(vm.CanSaveDbSettings);
		Assert.StartsWith("Cannot connect to the database", TestApp.AlertsService.Shown.Single());
		Assert.False(vm.IsBusy);
	}

	[Fact]
	public async Task SaveConnection_StoresTheSettingsAndSwitchesTheDatabase_UnlessDeclined()
	{
		var vm = await OpenSettings();
		vm.DbName = fixture.ConnectionString.Database;
		await vm.TestConnectionCommand.ExecuteAsync(null);

		TestApp.AlertsService.Answer = false;
		await vm.SaveConnectionCommand.ExecuteAsync(null);
		// Declining the question leaves the stored database name at its previous value.
		Assert.Equal("soldarel_pellato", Reloaded().DatabaseName.Value);

		TestApp.AlertsService.Answer = true;
		await vm.SaveConnectionCommand.ExecuteAsync(null);

		Assert.Equal(fixture.ConnectionString.Database, Reloaded().DatabaseName.Value);
		// Accepting switches DbHelper to the new database, and saving is then disabled until the
		// next successful test.
		var connection = Assert.IsType<PostgreConnectionString>(DbHelper.GetConnectionString());
		Assert.Equal(fixture.ConnectionString.Database, connection.Database);
		Assert.True((await DbHelper.CheckDatabaseCreatedAsync()).Value);
		Assert.False(vm.CanSaveDbSettings);
	}

	/// <summary>
	/// Counts Quit calls, and reports quitting as supported only when Supported is set.
	/// </summary>
	private class Restarter : IAppRestarter
	{
		public bool Supported { get; set; }
		public int Quits { get; private set; }
		public bool IsQuitSupported() => Supported;
		public void Quit() => Quits++;
	}

	#endregion

	#region Backup and restore

	[Fact]
	public async Task BackupThenRestore_PutsDeletedRowsBack()
	{
		var vm = await OpenSettings();
		await vm.BackupCommand.ExecuteAsync(null);
		// The backup summary alert lists the count for each kind of data, here one of each.
		Assert.Contains($"{Gen.backup_item_transportDocuments}: 1", TestApp.AlertsService.Shown.Single());

		await using (var db = DbHelper.GetContext())
		{
			await db.Nl.ExecuteDeleteAsync();
			await db.NlItems.ExecuteDeleteAsync();
			await db.Chl.ExecuteDeleteAsync();
			await db.Prot.ExecuteDeleteAsync();
			await db.Zon.ExecuteDeleteAsync();
		}

		// The file picker returns the backup file just written.
		TestApp.FileHandler.OpenPath = TestApp.FileHandler.LastSaved;
		await vm.OpenRestoreCommand.ExecuteAsync(null);
		var backup = Assert.IsType<Backup>(TestApp.Navigator.Last("PushRestore")[0]);
		var restore = new RestoreViewModel(backup);
		await restore.RestoreCommand.ExecuteAsync(null);

		var report = Assert.IsType<RestoreReport>(TestApp.Navigator.Last("PushRestoreReport")[0]);
		// Five rows are added, one for each seeded row, and nothing is replaced or skipped because
		// every table was emptied.
		Assert.Equal(5, report.Items.Sum(a => a.Added));
		Assert.Equal(0, report.Items.Sum(a => a.Replaced + a.Skipped));
		Assert.Same(restore, TestApp.Navigator.Last("PopAsync")[0]);

		await using var check = DbHelper.GetContext();
		Assert.Equal("NL-1", check.Nl.Single().Cislo);
		Assert.Equal(1, check.NlItems.Single().NlId);
		Assert.Equal("Praha", check.Chl.Single().Place);
		Assert.Equal("PCR1", check.Prot.Single().Version);
		Assert.Equal("Firma", check.Zon.Single().Firma);
	}

	[Fact]
	public async Task Restore_OverExistingRows_SkipsOrReplacesByTheAnswer_AndNewRowsGetFreeIds()
	{
		var vm = await OpenSettings();
		await vm.BackupCommand.ExecuteAsync(null);
		// The backup is loaded straight from the file, so both restores below use the same
		// contents.
		var backup = (await new JsonBackupService(DI.GetLogger<JsonBackupService>()).LoadBackupAsync(TestApp.FileHandler.LastSaved!)).Value;
		// Another note with the backed-up note's Id and without its items.
		await using (var db = DbHelper.GetContext())
		{
			await db.Nl.ExecuteUpdateAsync(a => a.SetProperty(n => n.Cislo, "CHANGED"));
			await db.NlItems.ExecuteDeleteAsync();
		}

		// Declining the question skips all five backed-up rows, so the changed note and its
		// missing items stay as they are.
		TestApp.AlertsService.Answer = false;
		await new RestoreViewModel(backup).RestoreCommand.ExecuteAsync(null);
		var skipped = (RestoreReport)TestApp.Navigator.Last("PushRestoreReport")[0]!;
		await using (var db = DbHelper.GetContext())
			Assert.Equal(("CHANGED", 0), (db.Nl.Single().Cislo, db.NlItems.Count()));

		TestApp.AlertsService.Answer = true;
		await new RestoreViewModel(backup).RestoreCommand.ExecuteAsync(null);
		var replaced = (RestoreReport)TestApp.Navigator.Last("PushRestoreReport")[0]!;

		Assert.Equal(5, skipped.Items.Sum(a => a.Skipped));
		// Accepting replaces the four rows whose Ids still exist and adds back the deleted item.
		// That gives 4 replaced and 1 added.
		Assert.Equal((4, 1), (replaced.Items.Sum(a => a.Replaced), replaced.Items.Sum(a => a.Added)));
		await using var check = DbHelper.GetContext();
		Assert.Equal(("NL-1", 1L), (check.Nl.Single().Cislo, check.NlItems.Single().NlId!.Value));
		// A Chl inserted after the restore must not get Id 1. This shows that restoring rows with
		// explicit Ids leaves new Ids free of them. The row is removed again so the other checks
		// still find a single row.
		var added = new Chl { Place = "Brno" };
		check.Chl.Add(added);
		await check.SaveChangesAsync();
		check.Chl.Remove(added);
		await check.SaveChangesAsync();
		Assert.NotEqual(1, added.Id);
	}

	[Fact]
	public async Task OpenRestore_CancelledEndsQuietly_OfMissingOrBrokenFileShowsTheError_AndOpensNothing()
	{
		var vm = await OpenSettings();
		// A null path means the picker was cancelled, so no alert is shown and nothing opens.
		TestApp.FileHandler.OpenPath = null;
		await vm.OpenRestoreCommand.ExecuteAsync(null);
		Assert.Empty(TestApp.AlertsService.Shown);

		TestApp.FileHandler.OpenPath = Path.Combine(TestApp.Folder, "missing.json");
		await vm.OpenRestoreCommand.ExecuteAsync(null);

		TestApp.FileHandler.OpenPath = Path.Combine(TestApp.Folder, "broken.json");
		await File.WriteAllTextAsync(TestApp.FileHandler.OpenPath, "{ not json");
		await vm.OpenRestoreCommand.ExecuteAsync(null);

		// Neither the missing file nor the broken file opens the restore page. Their alerts are
		// shown in the order the files were tried.
		Assert.DoesNotContain(TestApp.Navigator.Calls, a => a.Method == "PushRestore");
		Assert.Contains(Gen.restore_fileDoesntExist, TestApp.AlertsService.Shown[0]);
		Assert.Contains(Gen.restore_parsingFileFailed, TestApp.AlertsService.Shown[1]);
	}

	#endregion
}
