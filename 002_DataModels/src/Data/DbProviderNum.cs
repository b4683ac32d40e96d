namespace Data;

/// <summary>
/// Stored in the settings by name; an unparsable name falls back to the first member.
/// </summary>
public enum DbProviderNum
{
    PostgreSql,
    Sqlite,
    InMemory
}
