/*
 * Licenser that accepts everything: each request yields a license for the version given at
 * construction, with fixed key and machine strings, and every license verifies.
 */
using System;
using System.Threading.Tasks;
using Logic.Config;
using Logic.Features.Licensing.Abstractions;

namespace Logic.Features.Licensing;

public class PellatoLicenserMockValid(PellaToVersion version) : IPellatoLicenser
{
    private readonly PellaToVersion _version = version;

    public Task<bool> CanValidateOnlineAsync()
    {
        // Reports online validation as available, unlike PellatoLicenserMock.
        return Task.FromResult(true);
    }

    public OfflineLicenseResponse ValidateOffline(OfflineLicenseRequest request)
    {
        // With DateTime.MaxValue as ValidUntil, no comparison against the current time can find
        // this license expired.
        return new OfflineLicenseResponse(new PellaToLicense(_version, true, "OfflineLicenseKey", "MachineKey", DateTime.MaxValue));
    }

    public Task<OnlineLicenseResponse> ValidateOnlineAsync(OnlineLicenseRequest request)
    {
        return Task.FromResult(new OnlineLicenseResponse(new PellaToLicense(_version, false, "OnlineLicenseKey", "MachineKey", DateTime.MaxValue)));
    }

    public bool VerifyLicense(PellaToLicense license)
    {
        // Returns true without inspecting the license, so machine key, key and expiry are never
        // checked.
        return true;
    }
}
