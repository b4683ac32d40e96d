/*
 * Binds the shared table context to the in-memory provider, sending all configuration through the
 * base class's provider check in ConfigureConnection.
 */
using Microsoft.EntityFrameworkCore;

namespace Data.Contexts;

/// <summary>
/// In-memory context
/// </summary>
public class InMemoryPellatoContext : PellatoContext
{
    #region Constructors

    public InMemoryPellatoContext() { }

    public InMemoryPellatoContext(DbContextOptions<PellatoContext> options)
        : base(options)
    { }

    #endregion Constructors

    #region Overrides

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Passing InMemory makes the base reject any stored connection string that names another
        // provider.
        ConfigureConnection(optionsBuilder, DbProviderNum.InMemory);
    }

    #endregion Overrides
}
