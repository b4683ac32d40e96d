/*
 * In-memory license store that starts with no license, keeps whatever SetLicense stores, and
 * always reports the required privileges.
 */
using Logic.Features.Licensing.Abstractions;

namespace Logic.Features.Licensing;

public class PellatoLicenseStoreMockEmpty : IPellatoLicenseStore
{
    private PellaToLicense? _license = null;

    public PellaToLicense? GetLicense() => _license;

    public bool HasRequiredPrivileges() => true;

    public void SetLicense(PellaToLicense license)
    {
        _license = license;
    }
}
