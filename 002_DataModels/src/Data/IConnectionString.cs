namespace Data;

public interface IConnectionString
{
    DbProviderNum GetProvider();

    /// <summary>
    /// The text handed to the provider (UseNpgsql, UseSqlite).
    /// </summary>
    string Construct();
}
