/*
 * Implements licensing against a remote registration endpoint and the local machine identity.
 * Offline validation compares a key decoded from the user's offline license with a key derived
 * from this machine, year, version and rule. Online validation checks the request, builds a
 * registration code and version string, posts a registration and parses the text reply. Both
 * successful paths issue a license that expires 30 years from now and carries the current machine
 * key, and VerifyLicense later checks both of these. CanValidateOnlineAsync posts a test action
 * and reports whether the reply starts with "OK".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using FluentValidation.Results;
using Logic.Config;
using Logic.Features.Licensing.Abstractions;
using Logic.Helpers;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Logic.Features.Licensing.Brinetro;

public class BrinetroLicenser : IPellatoLicenser
{
    /// <summary>
    /// Both validation paths add this many years to the current time to set ValidUntil.
    /// </summary>
    private const int _licenseExpireInYears = 30;
    public const string _updateUrl = "https://updates.example/pellato/version.php";

    private readonly ILogger<BrinetroLicenser> _logger;
    private readonly IBrinetroCommunicationClient _brinetroCommunicationClient;
    private readonly IUniqueIdentificator _identificator;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly OnlineLicenseRequestValidator _onlineLicenseRequestValidator;

    public BrinetroLicenser()
    {
        _logger = DI.GetLogger<BrinetroLicenser>();
        _brinetroCommunicationClient = DI.Resolve<IBrinetroCommunicationClient>();
        _identificator = DI.Resolve<IUniqueIdentificator>();
        _dateTimeProvider = DI.Resolve<IDateTimeProvider>();
        _onlineLicenseRequestValidator = new OnlineLicenseRequestValidator();
    }

    public OfflineLicenseResponse ValidateOffline(OfflineLicenseRequest request)
    {
        // Both keys come from the same identificator. It throws when no version code is configured
        // for the year, version and rule, and that exception is not caught here.
        var machineSpecificKey = _identificator.GetMachineAndVersionSpecificKey(request.Year, request.Version, request.Rule);

        var decodedOfflineKey = _identificator.DecodeRegKey(request.OfflineLicenseKey, request.Year, request.Version, request.Rule);

        if (decodedOfflineKey == machineSpecificKey)
        {
            var machineKey = _identificator.GetMachineKey();
            var expires = _dateTimeProvider.Now().AddYears(_licenseExpireInYears);

            // The second argument is true for offline licenses; ParseRegisterResponse passes false
            // for online ones.
            var license = new PellaToLicense(request.Version, true, request.OfflineLicenseKey, machineKey, expires);
            return new OfflineLicenseResponse(license);
        }

        // A mismatch returns a response built without a license.
        return new OfflineLicenseResponse();
    }

    public async Task<OnlineLicenseResponse> ValidateOnlineAsync(OnlineLicenseRequest request)
    {
        var validationResult = _onlineLicenseRequestValidator.Validate(request);

        if (!validationResult.IsValid)
        {
            // The error text lists each failing property name once; for example, empty email and
            // name give "Email, Name".
            var invalidProperties = string.Join(", ", validationResult.Errors.Select(a => a.PropertyName).Distinct());
            return OnlineLicenseResponse.Error(OnlineLicenseResponseCode.Error_ValidationFailed, invalidProperties);
        }

        // The key is derived from RuleType.Type, while GetSwVersionCode uses RuleType.Suf.
        var registrationCode = _identificator.GetMachineAndVersionSpecificKey(request.Year, request.Version, request.RuleType.Type);

        // Throws NotSupportedException for Demo and Offline versions before any network call is
        // made.
        var swVersion = GetSwVersionCode(request.Year, request.Version, request.RuleType);

        // The validator above guarantees LicenseKey is non-null here. Register returns null on any
        // exception, and ParseRegisterResponse maps null to a generic error.
        var responseText = await Register(request.Name, request.Email, request.PhoneNumber, registrationCode, request.LicenseKey.Value, swVersion);

        var machineKey = _identificator.GetMachineKey();
        var expires = _dateTimeProvider.Now().AddYears(_licenseExpireInYears);
        return ParseRegisterResponse(responseText, request.Version, machineKey, expires);
    }

    /// <summary>
    /// Since brinetro decided to use same email, version, ruletype for multiple years, we have to make sure that we've generated right license key for right ruletype
    /// </summary>
    private string GetSwVersionCode(int year, PellaToVersion version, RuleType ruleType)
    {
        var brinetroFriendlyVersion = GetBrinetroFriendlyVersion(version);

        // For example, a rule suffix "X", year 2023 and Profi give "X2023-Profi".
        return $"{ruleType.Suf}{year}-{brinetroFriendlyVersion}";
    }

    private string GetBrinetroFriendlyVersion(PellaToVersion version)
    {
        switch (version)
        {
            case PellaToVersion.Demo:
                throw new NotSupportedException("Cannot activate a demo version");
            case PellaToVersion.Offline:
                throw new NotSupportedException("Cannot activate a offline version");
            case PellaToVersion.Light:
                return "Light";
            case PellaToVersion.Profi:
                return "Profi";
            case PellaToVersion.Check:
                return "Check";
            case PellaToVersion.Ultra:
                return "Ultra";
            // Any value not listed above makes the exhaustive-matching helper's exception be
            // thrown.
            default: throw ExhaustiveMatching.ExhaustiveMatch.Failed(version);
        }
    }

    private OnlineLicenseResponse ParseRegisterResponse(string? responseText, PellaToVersion version, string machineKey, DateTime validUntil)
    {
        if (string.IsNullOrEmpty(responseText))
        {
            return OnlineLicenseResponse.Error();
        }

        // Prefixes are checked in this order: "NULA" means not registered, "MOC" means not enough
        // versions, and "OK" means success.
        if (Common.Substring(responseText, 0, 4) == "NULA")
        {
            return new OnlineLicenseResponse(OnlineLicenseResponseCode.Error_NotRegistered);
        }

        if (Common.Substring(responseText, 0, 3) == "MOC")
        {
            return new OnlineLicenseResponse(OnlineLicenseResponseCode.Error_NotEnoughVersions);
        }

        if (Common.Substring(responseText, 0, 2) == "OK")
        {
            // The key is taken from index 3 onward, past "OK" and one following character.
            var licenseKey = Common.Substring(responseText, 3);
            var license = new PellaToLicense(version, false, licenseKey, machineKey, validUntil);
            return new OnlineLicenseResponse(license);
        }

        // unknown response
        return OnlineLicenseResponse.Error();
    }


    public bool VerifyLicense(PellaToLicense? license)
    {
        if (license == null)
        {
            return false;
        }

        // A license that has already expired is rejected, while one valid until exactly now still
        // passes.
        if (license.ValidUntil < _dateTimeProvider.Now())
        {
            return false;
        }

        var drive = _identificator.GetMachineKey();
        // The stored machine key must equal this machine's key, so a license carried to a machine
        // with a different system drive number fails.
        if (license.MachineKey != drive)
        {
            return false;
        }

        return true;
    }

    public async Task<bool> CanValidateOnlineAsync()
    {
        var testResult = await TestConnection();

        if (string.IsNullOrEmpty(testResult))
        {
            return false;
        }

        // This guard protects the Substring call below, which would throw on a one-character
        // reply.
        if (testResult.Length < 2)
        {
            return false;
        }

        if (testResult.Substring(0, 2) == "OK")
        {
            return true;
        }

        return false;
    }

    #region brinetro conformal

    private async Task<string> TestConnection()
    {
        Dictionary<string, String> post_data = new Dictionary<string, string> { { "akce", "test" }, { "email", "-" } };

        // A network failure is logged as a warning that the device is offline, and any other
        // failure is logged as an error; both return null.
        try
        {
            return await _brinetroCommunicationClient.PostRequest(_updateUrl, post_data);
        }
        catch (HttpRequestException ex)
        {
            _logger.LogWarning(ex, "Testing connection: device is offline");
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Testing connection failed");
        }

        return null;
    }

    private async Task<string> Register(string name, string email, string phone, string code, string key, string version)
    {
        // The machine key is sent as the "hdd" field together with the user's details and codes.
        var hdd = _identificator.GetMachineKey();

        Dictionary<string, String> post_data = new Dictionary<string, string>
        {
            { "akce", "reg_code" },
            { "name", name },
            { "email", email },
            { "phone", phone },
            { "code", code },
            { "key", key},
            { "version", version},
            { "hdd", hdd }
        };
        try
        {
            // Any exception is logged and turns into a null return.
            return await _brinetroCommunicationClient.PostRequest(_updateUrl, post_data);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Registration failed");
        }

        return null;
    }
    #endregion
}
