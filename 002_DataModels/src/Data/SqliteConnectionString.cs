/*
 * Builds a SQLite connection string that names DbFilePath as its data source;
 * DbHelper.CreateContext passes it to UseSqlite.
 */
using Microsoft.Data.Sqlite;

namespace Data;

public class SqliteConnectionString : IConnectionString
{
    public string DbFilePath { get; set; }

    public DbProviderNum GetProvider() => DbProviderNum.Sqlite;

    public string Construct()
    {
        return new SqliteConnectionStringBuilder { DataSource = DbFilePath }.ToString();
    }
}
