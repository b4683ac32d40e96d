/*
 * Drives a licence activation screen: it lists the selectable product versions, shows a
 * machine-and-version identifier for the selected one, and activates either with an offline key or
 * through an online request carrying contact details. InitializeAsync sets the rule type and year,
 * fills the version list and reads whether the stored licence already verifies. Changes to the
 * bound properties go through generated change hooks, which rebuild the identifier and recompute
 * the two readiness flags. Both validation commands share the IsBusy guard, and on success they
 * store the returned licence before setting IsActivated.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Logic.Config;
using Logic.Features.Licensing;
using Logic.Features.Licensing.Abstractions;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Predpisy;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using TextCopy;
using ValueOf;

namespace Logic.ViewModels;

public partial class ActivationViewModel : BaseViewModel
{
    private readonly IAppSettings _settings;
    private readonly IPellatoLicenser _licenser;
    private readonly ILogger<ActivationViewModel> _logger;
    private readonly IFileHandler _fileHandler;
    private readonly IPellatoLicenseStore _licenseStore;
    private readonly IUniqueIdentificator _machineIdentificator;
    /// <summary>
    /// These two fields stay at their default values until InitializeAsync runs. The identifier and
    /// both request types read them, so anything built before initialization carries those
    /// defaults.
    /// </summary>
    private RuleType _currentRuleType;
    private int _currentYear;
    /// <summary>
    /// LoadAvailableVersions appends to this collection without clearing it first.
    /// </summary>
    public DarkObservableCollection<PellatoVersionDetails> AvailableVersions { get; } = new DarkObservableCollection<PellatoVersionDetails>();
    public ActivationViewModel()
    {
        _logger = DI.GetLogger<ActivationViewModel>();
        _fileHandler = DI.Resolve<IFileHandler>();
        _settings = DI.Resolve<IAppSettings>();
        _licenseStore = DI.Resolve<IPellatoLicenseStore>();
        _licenser = DI.Resolve<IPellatoLicenser>();
        _machineIdentificator = DI.Resolve<IUniqueIdentificator>();
    }

    /// <summary>
    /// Each field marked this way gets a generated public property, such as
    /// MachineAndSoftwareIdentifier, that raises change notification. Some of them also have a
    /// partial On…Changed hook implemented at the end of this class.
    /// </summary>
    [ObservableProperty]
    string _machineAndSoftwareIdentifier;

    [ObservableProperty]
    string _email;

    [ObservableProperty]
    string _phoneNumber;

    [ObservableProperty]
    string _name;

    /// <summary>
    /// UpdateIsReadyOnline reads this flag as one of its conditions. Changing it triggers that
    /// recomputation through OnOnlineLicenseKeyIsValidChanged.
    /// </summary>
    [ObservableProperty]
    bool _onlineLicenseKeyIsValid;

    [ObservableProperty]
    string _onlineLicenseKey;

    [ObservableProperty]
    bool _isReadyToValidateOnline;

    [ObservableProperty]
    string _offlineLicenseKey;

    [ObservableProperty]
    bool _isReadyToValidateOffline;

    [ObservableProperty]
    bool _isActivated;

    [ObservableProperty]
    PellatoVersionDetails _selectedVersion;

    [RelayCommand]
    private async Task OpenVersionsComparison()
    {
        LanguageCode currentLanguage = _settings.PrefferedLanguage.Value;
        string path = _settings.GetVersionComparisonFilePath(currentLanguage);

        if (path == null)
        {
            _logger.LogError("Version comparison file path is null, can't open it");
            await AlertsService.DisplayError(Gen.common_error, Gen.activation_versionComparison_filePathNotFound, Gen.common_ok);
            return;
        }

        string versionComparisonContent;
        try
        {
            versionComparisonContent = System.IO.File.ReadAllText(path);
        }
        catch (System.Exception exception)
        {
            _logger.LogError(exception, "Version comparison file failed to read");
            await AlertsService.DisplayError(Gen.common_error, Gen.activation_versionComparison_fileFailedToRead, Gen.common_ok);
            return;
        }

        HtmlCode versionComparisonHtml = await ZenrenexTexts.PrepareHtmlCodeAsync(versionComparisonContent);

        await NavigatorService.PushBasicHtmlViewAsync(versionComparisonHtml.CodeWithoutChanges, Gen.activation_versionComparison_title, new BasicHtmlOptions()
        {
            AllowPrint = false,
            AddLinks = false,
            AllowShowChanges = false
        });
    }

    [RelayCommand]
    private async Task ValidateOfflineAsync()
    {
        // Returns early while another run holds IsBusy, so a second tap cannot start a parallel
        // activation. Each later exit resets the flag.
        if (IsBusy)
            return;

        IsBusy = true;

        // Checks privileges before any request is built, because a successful response is written
        // through _licenseStore.
        if (!_licenseStore.HasRequiredPrivileges())
        {
            await AlertsService.DisplayAlert(Gen.common_error, Gen.licensing_adminPriviligesRequired, Gen.common_ok);
            IsBusy = false;
            return;
        }

        var version = SelectedVersion.Code;
        // The year and rule type come from InitializeAsync, and the version comes from the current
        // selection. The offline request passes only the rule's Type.
        var request = new OfflineLicenseRequest(year: _currentYear,
            version: version,
            rule: _currentRuleType.Type,
            offlineLicenseKey: OfflineLicenseKey);

        var response = _licenser.ValidateOffline(request);

        // The licence is stored before IsActivated is raised, so anything reacting to activation
        // finds the new licence already saved.
        if (response.Success)
        {
            _licenseStore.SetLicense(response.License);
            await AlertsService.DisplayAlert(Gen.common_success, Gen.activation_success, Gen.common_ok);
            IsActivated = true;
        }
        else
            await AlertsService.DisplayError(Gen.common_error, Gen.activation_failure, Gen.common_ok);

        IsBusy = false;
    }

    [RelayCommand]
    private async Task ValidateOnlineAsync()
    {
        if (IsBusy)
            return;

        IsBusy = true;

        if (!_licenseStore.HasRequiredPrivileges())
        {
            await AlertsService.DisplayAlert(Gen.common_error, Gen.licensing_adminPriviligesRequired, Gen.common_ok);
            IsBusy = false;
            return;
        }

        var version = SelectedVersion.Code;

        OnlineLicenseKey onlineLicenseKey;
        try
        {
            // Converts the raw text into the OnlineLicenseKey value type. A key format that fails
            // this conversion surfaces as InvalidOnlineLicenseKeyException and is reported as a
            // format error instead of being sent.
            onlineLicenseKey = ValueOf<string, OnlineLicenseKey>.From(OnlineLicenseKey);
        }
        catch (InvalidOnlineLicenseKeyException)
        {
            await AlertsService.DisplayError(Gen.common_error, Gen.activation_invalidLicenseKeyFormat, Gen.common_ok);
            IsBusy = false;
            return;
        }

        // Unlike the offline request, this one passes the whole rule-type object and includes the
        // contact fields. The phone number is sent even though readiness never requires it.
        var request = new OnlineLicenseRequest(year: _currentYear,
            version: version,
            ruleType: _currentRuleType,
            email: Email,
            phoneNumber: PhoneNumber,
            name: Name,
            licenseKey: onlineLicenseKey);

        var response = await _licenser.ValidateOnlineAsync(request);

        if (response.IsSuccess)
        {
            _licenseStore.SetLicense(response.License);
            await AlertsService.DisplayAlert(Gen.common_success, Gen.activation_success, Gen.common_ok);
            IsActivated = true;
        }
        else
        {
            // The message is the localized response code, followed by ": " and the server's error
            // text when that text is not empty. With an empty ErrorText, only the localized code
            // is shown.
            string finalMessage = response.Code.Localize();
            if (!string.IsNullOrEmpty(response.ErrorText))
                finalMessage += ": " + response.ErrorText;

            await AlertsService.DisplayError(Gen.common_error, finalMessage, Gen.common_ok);
        }

        IsBusy = false;
    }

    [RelayCommand]
    private void CopyMachineAndSoftwareIdentifier()
    {
        // IsBusy wraps a synchronous clipboard write, so the flag is set and cleared within the
        // same call.
        IsBusy = true;
        ClipboardService.SetText(MachineAndSoftwareIdentifier);
        IsBusy = false;
    }

    /// <summary>
    /// Runs synchronously and returns a completed task. The rule and year are assigned before the
    /// lists and licence load, because the identifier and the requests depend on them.
    /// </summary>
    public override Task InitializeAsync()
    {
        IsBusy = true;

        _currentRuleType = StaticConfig.Rule;
        _currentYear = VersionConstants.Identifiers.CurrentYear;

        LoadAvailableVersions();
        LoadCurrentLicense();

        IsBusy = false;

        return Task.CompletedTask;
    }

    private void LoadCurrentLicense()
    {
        // IsActivated reflects whether the stored licence passes verification, so an invalid or
        // absent licence shows the screen as not activated.
        var currentLicense = _licenseStore.GetLicense();
        var isValidLicense = _licenser.VerifyLicense(currentLicense);
        IsActivated = isValidLicense;
    }

    private void RegenerateMachineAndSoftwareIdentifier(PellaToVersion version)
    {
        // The key depends on the year, the version and the rule type, so it has to be regenerated
        // on each version change.
        var identifier = _machineIdentificator.GetMachineAndVersionSpecificKey(_currentYear, version, _currentRuleType.Type);

        MachineAndSoftwareIdentifier = identifier;
    }

    private void LoadAvailableVersions()
    {
        AvailableVersions.Add(new PellatoVersionDetails()
        {
            Code = PellaToVersion.Light,
            Description = Gen.activation_versionDesc_light
        });

        AvailableVersions.Add(new PellatoVersionDetails()
        {
            Code = PellaToVersion.Profi,
            Description = Gen.activation_versionDesc_profi
        });

        AvailableVersions.Add(new PellatoVersionDetails()
        {
            Code = PellaToVersion.Check,
            Description = Gen.activation_versionDesc_check
        });

        AvailableVersions.Add(new PellatoVersionDetails()
        {
            Code = PellaToVersion.Ultra,
            Description = Gen.activation_versionDesc_ultra
        });
    }

    /// <summary>
    /// Online validation becomes ready only when a version is selected, the key flag is true, and
    /// both email and name are non-empty. The first condition that fails sets the flag to false and
    /// returns.
    /// </summary>
    private void UpdateIsReadyOnline()
    {
        if (SelectedVersion == null)
        {
            IsReadyToValidateOnline = false;
            return;
        }

        if (OnlineLicenseKeyIsValid == false)
        {
            IsReadyToValidateOnline = false;
            return;
        }

        if (string.IsNullOrEmpty(Email))
        {
            IsReadyToValidateOnline = false;
            return;
        }

        if (string.IsNullOrEmpty(Name))
        {
            IsReadyToValidateOnline = false;
            return;
        }

        IsReadyToValidateOnline = true;
    }

    private void UpdateIsReadyOffline()
    {
        if (SelectedVersion == null)
        {
            IsReadyToValidateOffline = false;
            return;
        }

        if (string.IsNullOrEmpty(OfflineLicenseKey))
        {
            IsReadyToValidateOffline = false;
            return;
        }

        // A key needs at least 10 characters: a 9-character key leaves the flag false, while a
        // 10-character one passes.
        if (OfflineLicenseKey.Length < 10)
        {
            IsReadyToValidateOffline = false;
            return;
        }

        IsReadyToValidateOffline = true;
    }

    /// <summary>
    /// The generated property setters call these hooks after a value changes. Each one re-runs the
    /// readiness check that depends on that property.
    /// </summary>
    partial void OnEmailChanged(string value)
    {
        UpdateIsReadyOnline();
    }

    partial void OnNameChanged(string value)
    {
        UpdateIsReadyOnline();
    }

    partial void OnOnlineLicenseKeyIsValidChanged(bool value)
    {
        UpdateIsReadyOnline();
    }

    partial void OnOfflineLicenseKeyChanged(string value)
    {
        UpdateIsReadyOffline();
    }

    partial void OnSelectedVersionChanged(PellatoVersionDetails value)
    {
        // Selecting a version immediately rebuilds the identifier shown for copying.
        RegenerateMachineAndSoftwareIdentifier(value.Code);
    }
}
