using Data;
using Data.Contexts;

using Xunit;

// DbHelper keeps the connection in static state, so test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pellato.Tests;

/// <summary>
/// A fresh PostgreSQL database (the private server of tests/run.sh, localhost:5435) with the tables
/// of the EF model, created through DbHelper's context and dropped at the end.
/// </summary>
public class DatabaseFixture : IDisposable
{
    public PostgreConnectionString ConnectionString { get; } = new()
    {
        Host = "localhost",
        Port = "5435",
        Database = "pellato_test_" + Guid.NewGuid().ToString("N")[..12],
        Username = "postgres"
    };

    // As the program's Configuration.ConfigureDbConnection does before Npgsql is first used, so local
    // DateTime values (checklist, protocol and report dates) can be written.
    static DatabaseFixture() => AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

    public DatabaseFixture()
    {
        Use();
        using var db = DbHelper.GetContext();
        db.Database.EnsureDeleted();
        db.Database.EnsureCreated();
        Seed(db);
        db.SaveChanges();
    }

    /// <summary>
    /// Points DbHelper at this database; call at the start of every test.
    /// </summary>
    public void Use()
    {
        DbHelper.RegisterOptions(null);
        DbHelper.SetConnectionString(ConnectionString);
    }

    protected virtual void Seed(PellatoContext db) { }

    public void Dispose()
    {
        Use();
        using var db = DbHelper.GetContext();
        db.Database.EnsureDeleted();
        DbHelper.SetConnectionString(null);
    }
}
