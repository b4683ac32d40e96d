/*
 * Outcome codes of online validation; Unknown comes first, so it is the default value (0).
 */
namespace Logic.Features.Licensing
{
	public enum OnlineLicenseResponseCode
	{
		Unknown,
		Error_ValidationFailed,
		Error_NotRegistered,
		Error_NotEnoughVersions,
		Success_CodeAutomaticallyGenerated,
	}
}
