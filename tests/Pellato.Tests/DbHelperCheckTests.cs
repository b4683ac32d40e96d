/*
 * Checks DbHelper's connection, existence and data probes against the fixture's fresh database and
 * against a server that does not answer. Each probe returns a result read through IsSuccess,
 * IsFailed, Value or Errors. xUnit builds a new instance for every test, so the constructor
 * re-points DbHelper's static connection at the fixture each time. Several tests swap that
 * connection string, and the next test must not inherit their setting.
 */
using Data;
using Data.Contexts;
using Data.Models;

using Xunit;

namespace Pellato.Tests;

public class DbHelperCheckTests : IClassFixture<DatabaseFixture>
{
    private readonly DatabaseFixture _fixture;

    // Nothing listens on this port.
    private static PostgreConnectionString Unreachable => new()
    {
        Host = "localhost", Port = "5499", Database = "soldarel_pellato", Username = "postgres"
    };

    public DbHelperCheckTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
        _fixture.Use();
    }

    [Fact]
    public async Task CheckConnection_SucceedsOnReachableDatabase()
    {
        // GetConnectionString returns what Use just set, so this probes the fixture's own
        // database.
        var result = await DbHelper.CheckConnectionAsync(DbHelper.GetConnectionString());

        Assert.True(result.IsSuccess);
    }

    [Fact]
    public async Task CheckConnection_FailsWithMessage_WhenUnreachableOrMissing()
    {
        var unreachable = await DbHelper.CheckConnectionAsync(Unreachable);
        // A null connection string must come back as a failed result rather than throw, since any
        // exception would fail the await.
        var missing = await DbHelper.CheckConnectionAsync(null);

        Assert.True(unreachable.IsFailed);
        // An unreachable server must also give a non-empty message in its first error.
        Assert.False(string.IsNullOrEmpty(unreachable.Errors.FirstOrDefault()?.Message));
        Assert.True(missing.IsFailed);
    }

    [Fact]
    public async Task CheckDatabaseCreated_TellsWhetherTheDatabaseExists()
    {
        // Both calls must succeed because the server answers. Value carries existence, and absent
        // uses a name no fixture creates, as fixture names end in twelve hex digits.
        var existing = await DbHelper.CheckDatabaseCreatedAsync();

        DbHelper.SetConnectionString(new PostgreConnectionString
        {
            Host = "localhost", Port = "5435", Database = "pellato_test_absent", Username = "postgres"
        });
        var absent = await DbHelper.CheckDatabaseCreatedAsync();

        Assert.True(existing.IsSuccess);
        Assert.True(existing.Value);
        Assert.True(absent.IsSuccess);
        Assert.False(absent.Value);
    }

    [Fact]
    public async Task CheckDatabaseCreated_FailsWhenServerIsUnreachable()
    {
        DbHelper.SetConnectionString(Unreachable);

        // Unlike a missing database, an unreachable server gives a failed result, not a false
        // Value.
        var result = await DbHelper.CheckDatabaseCreatedAsync();

        Assert.True(result.IsFailed);
    }

    [Fact]
    public async Task CheckData_FailsOnEmptyTables_PassesWhenZenrenexAndLangHoldRows()
    {
        // The fresh database has tables but no rows, so the data check fails; one Zenrenex row and
        // one Lang row are enough for it to pass.
        var empty = await DbHelper.CheckDataAsync();

        await using (var db = DbHelper.GetContext())
        {
            db.Zenrenex.Add(new Zenrenex { LatkaId = "1", Un = "1164" });
            db.Lang.Add(new Lang { Key = "SOk", Page = "main", Lang1 = "CZ", Text = "OK" });
            await db.SaveChangesAsync();
        }
        var filled = await DbHelper.CheckDataAsync();

        Assert.True(empty.IsFailed);
        Assert.True(filled.IsSuccess);
    }

    [Fact]
    public async Task CheckData_FailsWhenServerIsUnreachable()
    {
        DbHelper.SetConnectionString(Unreachable);

        var result = await DbHelper.CheckDataAsync();

        Assert.True(result.IsFailed);
    }

    [Fact]
    public void GetContext_FollowsTheConfiguredProvider()
    {
        using var postgre = DbHelper.GetContext();
        // The context type follows the kind of connection string set when GetContext is called.
        // The context created earlier stays a Postgre one.
        DbHelper.SetConnectionString(new SqliteConnectionString { DbFilePath = Path.Combine(Path.GetTempPath(), "pellato-test.db") });
        using var sqlite = DbHelper.GetContext();

        Assert.IsType<PostgrePellatoContext>(postgre);
        Assert.IsType<SqlitePellatoContext>(sqlite);
    }
}
