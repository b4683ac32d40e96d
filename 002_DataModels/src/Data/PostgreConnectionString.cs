/*
 * Builds a PostgreSQL connection string from Host, Port, Database, Username and an optional
 * Password. DbHelper.CreateContext picks this type by GetProvider and passes the text from
 * Construct to UseNpgsql.
 */
using System.Data.Common;

namespace Data;

public class PostgreConnectionString : IConnectionString
{
    public string Host { get; set; }

    public string Port { get; set; }

    public string Database { get; set; }

    public string Username { get; set; }

    public string? Password { get; set; }

    public DbProviderNum GetProvider() => DbProviderNum.PostgreSql;

    public string Construct()
    {
        // The builder quotes the values; a null Password leaves the key out.
        var builder = new DbConnectionStringBuilder
        {
            ["Host"] = Host,
            ["Port"] = Port,
            ["Database"] = Database,
            ["Username"] = Username,
            ["Password"] = Password
        };
        // The builder joins the key and value pairs with semicolons into one string, the form that
        // UseNpgsql reads.
        return builder.ConnectionString;
    }
}
