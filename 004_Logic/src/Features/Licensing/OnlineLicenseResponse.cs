/*
 * Result of an online activation: either success with a license, or failure with a code and
 * optional error text. Only the license constructor sets IsSuccess to true and the code to
 * Success_CodeAutomaticallyGenerated; every other path leaves License null.
 */
using CliWrap;
using DarkHelpers;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Logic.Features.Licensing;

public class OnlineLicenseResponse
{
    public bool IsSuccess { get; set; }

    public OnlineLicenseResponseCode Code { get; set; }

    public string ErrorText { get; set; }

    public PellaToLicense License { get; set; }


    /// <summary>
    /// Generic failure with code Unknown and no text, used for empty or unrecognised replies.
    /// </summary>
    public static OnlineLicenseResponse Error()
    {
        return new OnlineLicenseResponse();
    }

    public static OnlineLicenseResponse Error(OnlineLicenseResponseCode code, string errorText)
    {
        return new OnlineLicenseResponse(code, errorText);
    }

    private OnlineLicenseResponse()
    {
        IsSuccess = false;
        Code = OnlineLicenseResponseCode.Unknown;
        License = null;
    }

    /// <summary>
    /// Chains to the code constructor, then adds the error text.
    /// </summary>
    private OnlineLicenseResponse(OnlineLicenseResponseCode code, string errorText) : this(code)
    {
        ErrorText = errorText;
    }

    public OnlineLicenseResponse(OnlineLicenseResponseCode code)
    {
        IsSuccess = false;
        Code = code;
        License = null;
    }

    public OnlineLicenseResponse(PellaToLicense license)
    {
        IsSuccess = true;
        Code = OnlineLicenseResponseCode.Success_CodeAutomaticallyGenerated;
        License = license;
    }
}
