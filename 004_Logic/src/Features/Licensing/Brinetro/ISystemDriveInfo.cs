namespace Logic.Features.Licensing.Brinetro
{
	/// <summary>
	/// An abstraction over checking system drive serial number.
	/// Needed for ValidationRequest model.
	/// Android doesn't have a drive, so this returns 0 there.
	/// </summary>
	public interface ISystemDriveInfo
	{
		/// <summary>
		/// The serial number comes back as a string, not as an integer.
		/// </summary>
		string GetSystemDriveNumber();
	}
}
