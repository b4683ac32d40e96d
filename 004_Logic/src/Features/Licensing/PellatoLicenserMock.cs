/*
 * Licenser that checks against fixed keys: online validation accepts exactly one key,
 * VerifyLicense compares the machine key, the fixed saved keys and the expiry, and online
 * validation is reported as unavailable. The machine identificator and the clock are resolved from
 * DI in the constructor, so both must be registered before an instance is created.
 */
using System;
using System.Threading.Tasks;
using Logic.Features.Licensing.Abstractions;
using Logic.Helpers;
using Logic.Services.Abstractions;

namespace Logic.Features.Licensing;

public class PellatoLicenserMock : IPellatoLicenser
{
    /// <summary>
    /// Key written into every license that online validation grants; VerifyLicense requires it on
    /// non-offline licenses.
    /// </summary>
    private const string _validOnlineSavedKey = "{validOnlineSavedKey}";
    /// <summary>
    /// Offline key that VerifyLicense requires; it is the same string PellatoLicenseStoreMockValid
    /// preloads.
    /// </summary>
    private const string _validOfflineLicenseKey = "{validOfflineLicenseKey}";
    private const string _validEmail = "test@example.com";

    private readonly IUniqueIdentificator _machineIdentificator;
    private readonly IDateTimeProvider _dateTimeProvider;
    /// <summary>
    /// The only online key accepted; it fits the eight-group mask, so From does not throw.
    /// </summary>
    private readonly OnlineLicenseKey _validOnlineLicenseKey = OnlineLicenseKey.From("xxxx-xxxx-xxxx-xxxx-xxxx-xxxx-xxxx-xxxx");

    public PellatoLicenserMock()
    {
        _machineIdentificator = DI.Resolve<IUniqueIdentificator>();
        _dateTimeProvider = DI.Resolve<IDateTimeProvider>();
    }

    public OfflineLicenseResponse ValidateOffline(OfflineLicenseRequest request)
    {
        string validOfflineLicenseKey = request.OfflineLicenseKey + "_" + _machineIdentificator.GetMachineKey();

        if (request.OfflineLicenseKey == validOfflineLicenseKey)
        {
            string machineKey = _machineIdentificator.GetMachineKey();
            // Granted licenses expire two years after the provider's current time.
            DateTime validUntil = _dateTimeProvider.Now().AddYears(2);

            return new OfflineLicenseResponse(new PellaToLicense(request.Version, true, request.OfflineLicenseKey, machineKey, validUntil));
        }

        return new OfflineLicenseResponse();
    }

    public Task<OnlineLicenseResponse> ValidateOnlineAsync(OnlineLicenseRequest request)
    {
        // ValueOf compares the wrapped strings, so any key instance with the same text matches.
        if (request.LicenseKey == _validOnlineLicenseKey)
        {
            string machineKey = _machineIdentificator.GetMachineKey();
            DateTime validUntil = _dateTimeProvider.Now().AddYears(2);

            // The license stores the fixed saved key rather than the submitted one, which is what
            // lets VerifyLicense accept it later.
            return Task.FromResult(new OnlineLicenseResponse(new PellaToLicense(request.Version, false, _validOnlineSavedKey, machineKey, validUntil)));
        }

        return Task.FromResult(OnlineLicenseResponse.Error());
    }

    public bool VerifyLicense(PellaToLicense license)
    {
        if (license is null)
        {
            return false;
        }

        // A license bound to any other machine key is rejected here.
        if (license.MachineKey != _machineIdentificator.GetMachineKey())
        {
            return false;
        }

        // Offline and online licenses must each carry their own fixed key, e.g. an online license
        // holding the offline key fails the next check.
        if (license.IsOffline && license.LicenseKey != _validOfflineLicenseKey)
        {
            return false;
        }

        if (!license.IsOffline && license.LicenseKey != _validOnlineSavedKey)
        {
            return false;
        }

        // Only a time strictly after ValidUntil rejects the license; a license expiring at exactly
        // this moment still passes.
        if (DateTime.Now > license.ValidUntil)
        {
            return false;
        }

        return true;
    }

    public Task<bool> CanValidateOnlineAsync()
        => Task.FromResult(false);
}
