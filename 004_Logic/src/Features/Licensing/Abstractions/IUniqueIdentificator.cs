using Logic.Config;

namespace Logic.Features.Licensing.Abstractions
{
	/// <summary>
	/// An abstraction over creating unique key based on current platform.
	/// This key is then used as basis for "Unique key" in PellaTo license
	/// </summary>
	public interface IUniqueIdentificator
	{
		string GetMachineKey();
		/// <summary>
		/// DecodeRegKey takes the same year, edition and rule inputs as this key does.
		/// </summary>
		string GetMachineAndVersionSpecificKey(int year, PellaToVersion version, RuleNum rule);

		string DecodeRegKey(
			string regKey, 
			int year, 
			PellaToVersion version,
			RuleNum rule);
    }
}
