/*
 * Granted license: product version, whether offline validation issued it, the license key, the
 * machine key it is bound to, and its expiry time.
 */
using System;
using Logic.Config;

namespace Logic.Features.Licensing;

public class PellaToLicense
{
    public PellaToVersion Version { get; set; }

    public bool IsOffline { get; set; }

    public string LicenseKey { get; set; }

    public string MachineKey { get; set; }

    public DateTime ValidUntil { get; set; }

    public PellaToLicense(PellaToVersion version, bool isOffline, string licenseKey, string machineKey, DateTime validUntil)
    {
        Version = version;
        // Both keys are required, and the constructor throws ArgumentNullException for either one
        // if it is null.
        LicenseKey = licenseKey ?? throw new ArgumentNullException(nameof(licenseKey));
        MachineKey = machineKey ?? throw new ArgumentNullException(nameof(machineKey));
        ValidUntil = validUntil;
        IsOffline = isOffline;
    }
}
