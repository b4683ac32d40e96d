/*
 * Builds a database connection string from the app settings and hands it to DbHelper. The
 * configured provider picks the builder: PostgreSQL copies host, port, name and credentials, and
 * SQLite copies only the file path.
 */
using Data;
using Logic.Features.Settings;

namespace Logic.Config;

public static class Configuration
{
    public static void ConfigureDbConnection(IAppSettings settings)
    {
        IConnectionString? ConnectionString = settings.DatabaseProvider.Value switch
        {
            DbProviderNum.PostgreSql => ConfigurePostgreSql(settings),
            DbProviderNum.Sqlite     => ConfigureSqlite(settings),
            _                        => null
        };
        DbHelper.SetConnectionString(ConnectionString);
    }

    private static IConnectionString ConfigurePostgreSql(IAppSettings settings)
    {
        // Turns on Npgsql's legacy timestamp handling for the whole process before the connection
        // is built.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        
        return new PostgreConnectionString
        {
            Host     = settings.DatabaseHost.Value,
            Port     = settings.DatabasePort.Value.ToString(),
            Database = settings.DatabaseName.Value,
            Username = settings.DatabaseUsername.Value,
            Password = settings.DatabasePassword.Value
        };
    }

    private static IConnectionString ConfigureSqlite(IAppSettings settings)
    {
        return new SqliteConnectionString
        {
            DbFilePath = settings.DatabaseFilePath.Value
        };
    }
}
