namespace Logic.HelperModels;

/// <summary>
/// A check protocol layout. VersionKey is what Prot.Version and the ProtocolDefaultVersion setting
/// store ("2012", "PCR1", "SOD1"). Only PCR1 and SOD1 are offered for new protocols; 2012 is kept
/// for protocols saved with it.
/// </summary>
public sealed class ProtokolSpecifics
{
    public static readonly ProtokolSpecifics V2012 = new("2012");
    public static readonly ProtokolSpecifics Pcr1 = new("PCR1");
    public static readonly ProtokolSpecifics Sod1 = new("SOD1");

    /// <summary>
    /// The version used when a key is missing or unknown; the same as the setting's default.
    /// </summary>
    public static ProtokolSpecifics Default => Pcr1;

    private static readonly List<ProtokolSpecifics> AllVersions = new() { V2012, Pcr1, Sod1 };

    public static IEnumerable<ProtokolSpecifics> CurrentlyAvailableVersions { get; } = new List<ProtokolSpecifics> { Pcr1, Sod1 };

    private ProtokolSpecifics(string versionKey)
    {
        VersionKey = versionKey;
    }

    public string VersionKey { get; }

    public string Name => VersionKey;

    /// <summary>
    /// The version with this key; Default when the key is null or unknown.
    /// </summary>
    public static ProtokolSpecifics? GetByVersionKeyOrDefault(string? key)
    {
        return AllVersions.FirstOrDefault(a => a.VersionKey == key) ?? Default;
    }

    public override string ToString() => Name;
}
