using System.Text.RegularExpressions;

using Data.Contexts;

using FluentResults;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;

namespace Data;

/// <summary>
/// Holds the connection for the whole process and hands out contexts. The word and lookup readers
/// are extension methods on PellatoContext.
/// </summary>
public static class DbHelper
{
    #region Connection

    private static IConnectionString? _connectionString;
    private static DbContextOptions<PellatoContext>? _options;

    public static IConnectionString? GetConnectionString() => _connectionString;

    public static void SetConnectionString(IConnectionString? connectionString)
    {
        _connectionString = connectionString;
    }

    /// <summary>
    /// Options given here go to every context from GetContext; null leaves the connection string in charge.
    /// </summary>
    public static void RegisterOptions(DbContextOptions<PellatoContext>? options)
    {
        _options = options;
    }

    /// <summary>
    /// A new context of the configured provider; without a connection string it is a PostgreSQL one.
    /// </summary>
    public static PellatoContext GetContext()
    {
        return (_connectionString?.GetProvider() ?? DbProviderNum.PostgreSql) switch
        {
            DbProviderNum.Sqlite => _options == null ? new SqlitePellatoContext() : new SqlitePellatoContext(_options),
            DbProviderNum.InMemory => _options == null ? new InMemoryPellatoContext() : new InMemoryPellatoContext(_options),
            _ => _options == null ? new PostgrePellatoContext() : new PostgrePellatoContext(_options)
        };
    }

    /// <summary>
    /// A context on the given connection string, not the stored one.
    /// </summary>
    private static PellatoContext CreateContext(IConnectionString connectionString)
    {
        var builder = new DbContextOptionsBuilder<PellatoContext>();
        return connectionString.GetProvider() switch
        {
            DbProviderNum.PostgreSql => new PostgrePellatoContext(builder.UseNpgsql(connectionString.Construct()).Options),
            DbProviderNum.Sqlite => new SqlitePellatoContext(builder.UseSqlite(connectionString.Construct()).Options),
            var provider => throw new NotSupportedException($"Invalid database provider: {provider}")
        };
    }

    #endregion Connection

    #region Checks

    /// <summary>
    /// Value is whether the database exists; failed when that cannot be found out (e.g. no server).
    /// </summary>
    public static async Task<Result<bool>> CheckDatabaseCreatedAsync()
    {
        try
        {
            await using var db = GetContext();
            if (db.GetService<IDatabaseCreator>() is IRelationalDatabaseCreator creator)
            {
                return Result.Ok(await creator.ExistsAsync());
            }
            return Result.Ok(true);
        }
        catch (Exception e)
        {
            return Result.Fail(new ExceptionalError($"Cannot find out whether the database exists: {e.Message}", e));
        }
    }

    /// <summary>
    /// Opens and closes a connection with the given connection string.
    /// </summary>
    public static async Task<Result> CheckConnectionAsync(IConnectionString? connectionString)
    {
        if (connectionString == null)
        {
            return Result.Fail("Connection string is not configured");
        }

        try
        {
            await using var db = CreateContext(connectionString);
            await db.Database.OpenConnectionAsync();
            await db.Database.CloseConnectionAsync();
            return Result.Ok();
        }
        catch (Exception e)
        {
            return Result.Fail(new ExceptionalError($"Cannot connect to the database: {e.Message}", e));
        }
    }

    /// <summary>
    /// The data is usable when the substances (Zenrenex) and the words of the program (Lang) hold rows.
    /// </summary>
    public static async Task<Result> CheckDataAsync()
    {
        try
        {
            await using var db = GetContext();
            var errors = new List<string>();
            if (!await db.Zenrenex.AnyAsync()) errors.Add("Table Zenrenex is empty");
            if (!await db.Lang.AnyAsync()) errors.Add("Table Lang is empty");
            return errors.Count == 0 ? Result.Ok() : Result.Fail(errors);
        }
        catch (Exception e)
        {
            return Result.Fail(new ExceptionalError($"Cannot read the data: {e.Message}", e));
        }
    }

    #endregion Checks

    #region Words

    /// <summary>
    /// The word stored under key, page and language; null when there is none.
    /// </summary>
    public static string? GetWord(this PellatoContext db, string key, string page, string lang)
    {
        return db.Lang
            .Where(a => a.Key == key && a.Page == page && a.Lang1 == lang)
            .Select(a => a.Text)
            .FirstOrDefault();
    }

    /// <summary>
    /// As GetWord, with each stored line break (a literal \r\n) replaced by lineBreak.
    /// </summary>
    public static string? GetWord(this PellatoContext db, string key, string page, string lang, string lineBreak)
    {
        return GetWord(db, key, page, lang)?.Replace(@"\r\n", lineBreak);
    }

    /// <summary>
    /// The word with its line breaks as &lt;br&gt;.
    /// </summary>
    public static string? GetHtmlWord(this PellatoContext db, string key, string page, string lang)
    {
        return GetWord(db, key, page, lang, "<br>");
    }

    /// <summary>
    /// The word used as a string.Format pattern for args.
    /// </summary>
    public static string? GetTemplatedWord(this PellatoContext db, string key, string page, string lang, params string[] args)
    {
        var word = GetWord(db, key, page, lang);
        return word == null ? null : string.Format(word, args);
    }

    public static string? GetLookup(this PellatoContext db, string code, string type, string version, string lang)
    {
        return db.Lookup
            .Where(a => a.Code == code && a.Type == type && a.Version == version && a.Lang == lang)
            .Select(a => a.Text)
            .FirstOrDefault();
    }

    private static readonly Regex Conjunction = new(@"\{--(\w+)--\}", RegexOptions.Compiled);

    /// <summary>
    /// Replaces each "{--word--}" (e.g. "{--or--}") with the GetWord text of key "word" on the page
    /// "main" in Czech.
    /// </summary>
    public static string TranslateConjunctions(this PellatoContext db, string? text)
    {
        return TranslateConjunctions(db, text, "main", "CZ");
    }

    /// <summary>
    /// Replaces each "{--word--}" with the GetWord text of key "word" on the given page and language;
    /// a placeholder without a word stays as it is. Null gives "".
    /// </summary>
    public static string TranslateConjunctions(this PellatoContext db, string? text, string page, string lang)
    {
        if (string.IsNullOrEmpty(text))
        {
            return "";
        }

        return Conjunction.Replace(text, m => GetWord(db, m.Groups[1].Value, page, lang) ?? m.Value);
    }

    #endregion Words
}
