/*
 * Offline and online validation each take a request object and return a response object.
 * VerifyLicense checks an existing license, and CanValidateOnlineAsync reports whether the online
 * path can be used.
 */
namespace Logic.Features.Licensing.Abstractions
{
	/// <summary>
	/// Validates license and executes registration
	/// </summary>
	public interface IPellatoLicenser
	{
		OfflineLicenseResponse ValidateOffline(OfflineLicenseRequest request);
		Task<OnlineLicenseResponse> ValidateOnlineAsync(OnlineLicenseRequest request);
		bool VerifyLicense(PellaToLicense license);
		Task<bool> CanValidateOnlineAsync();
	}
}
