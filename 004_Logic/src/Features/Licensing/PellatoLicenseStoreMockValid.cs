/*
 * In-memory license store preloaded with an offline license for the given version; SetLicense
 * replaces it.
 */
using System;
using Logic.Config;
using Logic.Features.Licensing.Abstractions;

namespace Logic.Features.Licensing;

public class PellatoLicenseStoreMockValid(PellaToVersion version) : IPellatoLicenseStore
{
    /// <summary>
    /// The key and machine strings match what PellatoLicenserMock.VerifyLicense and
    /// MachineIdenfiticatorMock expect, so that pair accepts this license until 2099.
    /// </summary>
    private PellaToLicense? _license = new PellaToLicense(version, true, "{validOfflineLicenseKey}", "{machineKey}", new DateTime(2099, 1, 1));

    public PellaToLicense? GetLicense() => _license;

    public void SetLicense(PellaToLicense license)
    {
        _license = license;
    }

    public bool HasRequiredPrivileges() => true;
}
