/*
 * Checks the about box, the matter notes editor, the database connection setup and the data
 * version setting against one shared database fixture. Each test first calls
 * TestApp.Start(fixture) and only then builds a view model or touches settings. The notes tests
 * call InitializeAsync before reading Notes. They call CleanupAsync before a new view model
 * reopens the notes, because the edited text is expected to be stored only once cleanup has run.
 */
using Data;
using Data.Contexts;

using FluentResults;

using Logic.Config;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

public class AppTests(DatabaseFixture fixture) : IClassFixture<DatabaseFixture>
{
	#region About and matter notes

	/// <summary>
	/// The helper's version string carries build metadata ("1.4.2+abc123"), but the about box is
	/// expected to show only the three-part "1.4.2". The edition is expected to be the name of the
	/// Demo value.
	/// </summary>
	[Fact]
	public async Task About_ShowsNameEditionVersionAndRule()
	{
		TestApp.Start(fixture);
		// Gives the about view model a fixed version to read, so the assertion does not depend on
		// the assembly under test.
		DI.RegisterSingleton<IProductVersionHelper>(new BuildVersion());
		var vm = new AboutViewModel();

		await vm.InitializeAsync();

		Assert.Equal("Pellato Tests", vm.ProductName);
		Assert.Equal(nameof(PellaToVersion.Demo), vm.ProductType);
		Assert.Equal("1.4.2", vm.ProductVersion);
		Assert.Equal(Gen.about_productDescZenrenex, vm.ProductDesc);
	}

	[Fact]
	public async Task MatterNotes_AppendsTheMatter_AndClosingSavesTheEdit()
	{
		TestApp.Start(fixture);
		// Worked case: stored "Older note" plus the matter "UN 1164 BENZIN" should open as the old
		// text, one blank line, then "UN 1164 BENZIN: ", ready for typing.
		TestApp.Settings.MatterNotes.Set("Older note");
		var vm = new MatterNotesViewModel("UN 1164 BENZIN");

		await vm.InitializeAsync();
		Assert.Equal($"Older note{Environment.NewLine}{Environment.NewLine}UN 1164 BENZIN: ", vm.Notes);
		vm.Notes += "check the tank";
		await vm.CleanupAsync();

		// Opened without a matter, so Notes is just what CleanupAsync stored, ending with the
		// appended "check the tank".
		var reopened = new MatterNotesViewModel();
		await reopened.InitializeAsync();
		Assert.EndsWith("UN 1164 BENZIN: check the tank", reopened.Notes);
	}

	[Fact]
	public async Task MatterNotes_ClearOnlyWhenConfirmed_ThenANewNoteStandsAlone()
	{
		TestApp.Start(fixture);
		TestApp.Settings.MatterNotes.Set("Keep");
		var vm = new MatterNotesViewModel();
		await vm.InitializeAsync();

		// The clear command asks for confirmation first. With the answer false nothing changes,
		// and with true the notes become null.
		TestApp.AlertsService.Answer = false;
		await vm.ClearCommand.ExecuteAsync(null);
		Assert.Equal("Keep", vm.Notes);

		TestApp.AlertsService.Answer = true;
		await vm.ClearCommand.ExecuteAsync(null);
		await vm.CleanupAsync();
		Assert.Null(vm.Notes);
		Assert.False(vm.IsBusy);

		// With the store now empty, the new note gets no leading blank lines: just "UN 1057
		// ACETON: ".
		var next = new MatterNotesViewModel("UN 1057 ACETON");
		await next.InitializeAsync();
		Assert.Equal("UN 1057 ACETON: ", next.Notes);
	}

	private class BuildVersion : IProductVersionHelper
	{
		public string GetCurrentVersionString() => "1.4.2+abc123";
		public Result<Version> GetCurrentVersion() => Result.Ok(new Version(1, 4, 2));
	}

	#endregion

	#region Startup pieces below the views

	[Fact]
	public async Task ConfigureDbConnection_BuildsTheStringOfTheChosenProvider()
	{
		TestApp.Start(fixture);
		var settings = TestApp.Settings;
		// Points the settings at the fixture's database, so the first configuration is expected to
		// find an existing database.
		settings.DatabaseName.Set(fixture.ConnectionString.Database);

		Configuration.ConfigureDbConnection(settings);
		Assert.True((await DbHelper.CheckDatabaseCreatedAsync()).Value);

		// After switching to Sqlite, the connection string must carry the settings' file path and
		// the context must be the Sqlite one.
		settings.DatabaseProvider.Set(DbProviderNum.Sqlite);
		Configuration.ConfigureDbConnection(settings);
		var sqlite = Assert.IsType<SqliteConnectionString>(DbHelper.GetConnectionString());
		Assert.Equal(settings.DatabaseFilePath.Value, sqlite.DbFilePath);
		using (var db = DbHelper.GetContext())
			Assert.IsType<SqlitePellatoContext>(db);
		fixture.Use();
	}

	[Fact]
	public void DataVersion_RoundTripsThroughTheSettingsTable()
	{
		TestApp.Start(fixture);
		var settings = DI.Resolve<IDatabaseSettings>();

		// Sequence: 1.2.3 reads back, then null clears the value, then 2.0 is set again. A single
		// "data-version" row at the end shows that repeated sets and a clear leave no duplicate
		// rows.
		settings.SetDataVersion(new Version(1, 2, 3));
		Assert.Equal(new Version(1, 2, 3), settings.GetDataVersion());
		settings.SetDataVersion(new Version(2, 0));
		settings.SetDataVersion(null);
		Assert.Null(settings.GetDataVersion());
		settings.SetDataVersion(new Version(2, 0));

		Assert.Equal(new Version(2, 0), settings.GetDataVersion());
		using var db = DbHelper.GetContext();
		Assert.Single(db.Settings, a => a.Key == "data-version");
	}

	#endregion
}
