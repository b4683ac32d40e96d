/*
 * Reads and writes the stored license, alongside a privilege check.
 */
namespace Logic.Features.Licensing.Abstractions
{
	public interface IPellatoLicenseStore
	{
		bool HasRequiredPrivileges();
		PellaToLicense GetLicense();
		void SetLicense(PellaToLicense license);
	}
}
