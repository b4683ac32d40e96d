/*
 * Covers the licensing path. Register puts the licensing services into DI as singletons, with an
 * empty licence store and SystemDriveInfoMock as the drive info. The tests then either drive
 * ActivationViewModel or call the licenser directly. Activation tests check that a refused code
 * stores nothing and shows the matching alert. Edition tests switch the process-wide StaticConfig
 * with InitEdition and check feature gating and the report watermark.
 */
using DevExpress.XtraReports.UI;

using Logic.Config;
using Logic.Features.Licensing;
using Logic.Features.Licensing.Abstractions;
using Logic.Features.Licensing.Brinetro;
using Logic.Helpers;
using Logic.Localization;
using Logic.Reports;
using Logic.ViewModels;

using Xunit;

namespace Pellato.Tests;

/// <summary>
/// Registers the licensing services as Startup's RegisterLicensing does, with the two Logic
/// stand-ins for what only Windows has: the in-memory empty licence store (for the registry store)
/// and the fixed drive number (for the drive serial reader).
/// </summary>
public static class TestLicensing
{
	/// <summary>
	/// Returns the same licenser and store instances it registers, so a test can use them directly
	/// or resolve them from DI.
	/// </summary>
	public static (IPellatoLicenser Licenser, IPellatoLicenseStore Store) Register()
	{
		DI.RegisterSingleton<IBrinetroCommunicationClient, BrinetroCommunicationClient>();
		DI.RegisterSingleton<ISystemDriveInfo, SystemDriveInfoMock>();
		DI.RegisterSingleton<IUniqueIdentificator, BrinetroUniqueIdentificator>();
		// The store starts empty, so GetLicense returns null until an activation saves a licence;
		// the tests check for that null to prove nothing was saved.
		var store = new PellatoLicenseStoreMockEmpty();
		DI.RegisterSingleton<IPellatoLicenseStore>(store);
		var licenser = new BrinetroLicenser();
		DI.RegisterSingleton<IPellatoLicenser>(licenser);
		return (licenser, store);
	}
}

public class LicensingTests(DatabaseFixture fixture) : IClassFixture<DatabaseFixture>
{
	private async Task<ActivationViewModel> OpenActivation()
	{
		TestApp.Start(fixture);
		TestLicensing.Register();
		var vm = new ActivationViewModel();
		await vm.InitializeAsync();
		// Single throws unless exactly one offered version has the Profi code, so the test fails
		// here if Profi is not offered.
		vm.SelectedVersion = vm.AvailableVersions.Single(a => a.Code == PellaToVersion.Profi);
		return vm;
	}

	[Fact]
	public async Task OfflineActivation_WithMadeUpCode_IsRefusedAndNothingIsStored()
	{
		var vm = await OpenActivation();
		// A ten-digit code that was never issued. After the refusal the view must still be ready
		// for another try, unactivated, with no licence stored.
		vm.OfflineLicenseKey = "0123456789";

		await vm.ValidateOfflineCommand.ExecuteAsync(null);

		Assert.True(vm.IsReadyToValidateOffline);
		Assert.False(vm.IsActivated);
		Assert.Null(DI.Resolve<IPellatoLicenseStore>().GetLicense());
		Assert.Equal(Gen.activation_failure, TestApp.AlertsService.Shown.Last());
	}

	[Fact]
	public async Task OnlineActivation_FailsWithoutTheServer_AndMalformedKeysNeverLeave()
	{
		var vm = await OpenActivation();
		vm.Email = "a@b.cz";
		vm.Name = "Test";

		// Three groups: the key is refused for its format, and the alert is the format one, not a
		// response code.
		vm.OnlineLicenseKey = "ABCD-EFGH-IJKL";
		await vm.ValidateOnlineCommand.ExecuteAsync(null);
		Assert.Equal(Gen.activation_invalidLicenseKeyFormat, TestApp.AlertsService.Shown.Last());

		// Eight groups of four pass the format check. The request then ends with the Unknown
		// response code, and IsBusy must be reset after the failure.
		vm.OnlineLicenseKey = "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ01-2345";
		await vm.ValidateOnlineCommand.ExecuteAsync(null);
		Assert.Equal(OnlineLicenseResponseCode.Unknown.Localize(), TestApp.AlertsService.Shown.Last());
		Assert.False(vm.IsActivated);
		Assert.False(vm.IsBusy);
		Assert.Null(DI.Resolve<IPellatoLicenseStore>().GetLicense());
	}

	[Fact]
	public void VerifyLicense_RefusesAbsentForeignAndExpiredLicences()
	{
		TestApp.Start(fixture);
		var (licenser, store) = TestLicensing.Register();
		// The third case uses this machine's own key, so its only fault is the expiry date.
		var machineKey = DI.Resolve<IUniqueIdentificator>().GetMachineKey();

		// Three refusals: the empty store's null, a licence bound to another machine key, and a
		// licence with the right key that expired a day ago.
		Assert.False(licenser.VerifyLicense(store.GetLicense()));
		Assert.False(licenser.VerifyLicense(new PellaToLicense(PellaToVersion.Ultra, true, "key", "OTHER000", DateTime.Now.AddYears(1))));
		Assert.False(licenser.VerifyLicense(new PellaToLicense(PellaToVersion.Ultra, true, "key", machineKey, DateTime.Now.AddDays(-1))));
	}

	[Fact]
	public void Demo_PassesEveryFeature_OtherEditionsOnlyTheirOwn()
	{
		TestApp.Start(fixture);
		// Reads every static property of VersionsSupportedByFeature as the array of editions that
		// feature allows.
		var features = typeof(VersionsSupportedByFeature).GetProperties().Select(a => (PellaToVersion[])a.GetValue(null)!).ToList();

		Assert.All(features, a => Assert.True(StaticConfig.IsFeatureSupported(a)));

		// Light keeps the Any feature but loses Erg.
		InitEdition(PellaToVersion.Light);
		Assert.False(StaticConfig.IsFeatureSupported(VersionsSupportedByFeature.Erg));
		Assert.True(StaticConfig.IsFeatureSupported(VersionsSupportedByFeature.Any));

		InitEdition(PellaToVersion.Ultra);
		Assert.All(features, a => Assert.True(StaticConfig.IsFeatureSupported(a)));
		// StaticConfig is static and shared by every test in the process, so the edition is set
		// back to Demo before the test ends.
		InitEdition(PellaToVersion.Demo);
	}

	[Fact]
	public void DemoWatermark_MarksReportsOnlyInDemo()
	{
		TestApp.Start(fixture);
		var demo = new XtraReport();
		// This report is made under the edition TestApp.Start leaves, and it must draw the DEMO
		// watermark.
		demo.ApplyDemoWatermarkIfApplicable();

		InitEdition(PellaToVersion.Profi);
		var profi = new XtraReport();
		profi.ApplyDemoWatermarkIfApplicable();
		// Demo is restored before the asserts, so a failing assert cannot leave Profi set for
		// later tests.
		InitEdition(PellaToVersion.Demo);

		Assert.True(demo.DrawWatermark);
		Assert.Equal("DEMO", demo.Watermark.Text);
		Assert.False(profi.DrawWatermark);
	}

	/// <summary>
	/// Init replaces the whole static configuration, not only the edition, so the other options are
	/// given the test values each time.
	/// </summary>
	private static void InitEdition(PellaToVersion version) => StaticConfig.Init(new StaticConfigOptions
	{
		RuleType = Constants.RuleTypeZenrenex,
		AppCodeName = "PellatoTests",
		AppDisplayName = "Pellato Tests",
		Version = version
	});
}
