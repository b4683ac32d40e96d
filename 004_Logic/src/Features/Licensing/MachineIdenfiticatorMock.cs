/*
 * Deterministic IUniqueIdentificator: each result is built only from the arguments and a constant
 * machine key, so equal inputs always give equal strings.
 */
using Logic.Config;
using Logic.Features.Licensing.Abstractions;

namespace Logic.Features.Licensing;

public class MachineIdenfiticatorMock : IUniqueIdentificator
{
    public string DecodeRegKey(string regKey, int year, PellaToVersion version, RuleNum rule)
    {
        return $"{regKey}_{year}_{version}_{rule}";
    }

    public string GetMachineAndVersionSpecificKey(int year, PellaToVersion version, RuleNum rule)
    {
        // The doubled braces are escapes, so the result starts with the same text GetMachineKey
        // returns, e.g. year 2024 gives "{machineKey}_2024_" followed by the version and rule
        // names.
        return $"{{machineKey}}_{year}_{version}_{rule}";
    }

    public string GetMachineKey()
    {
        return "{machineKey}";
    }
}
