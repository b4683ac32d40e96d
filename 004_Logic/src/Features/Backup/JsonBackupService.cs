/*
 * Saves the user's nine tables to an indented JSON file, reads such a file back into a Backup, and
 * merges a Backup into the database. Each public method returns a FluentResults Result and logs
 * the exception rather than letting it escape. Restore works through the tables in a fixed order,
 * parents before children. Each parent table records the Ids it skipped, and the child tables
 * after it check those sets. After the single SaveChanges, PostgreSQL identity sequences are moved
 * past the restored Ids.
 */
using System.Text.Json;
using Data;
using Data.Contexts;
using Data.Models;
using FluentResults;
using Logic.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Logic.Features.Backup;

/// <summary>
/// Writes the user's own tables to a JSON file and puts them back. Rows keep their Ids, so the
/// links between a document and its items stay as they were.
/// </summary>
public class JsonBackupService : IJsonBackupService
{
    /// <summary>
    /// Used for both writing and reading; WriteIndented affects only the written file.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    private readonly ILogger<JsonBackupService> _logger;

    public JsonBackupService(ILogger<JsonBackupService> logger)
    {
        _logger = logger;
    }

    public async Task<Result<Backup>> BackupAsync(string filePath)
    {
        // Reading the database and writing the file sit in separate try blocks, so a database
        // error gets the generic message and a file error gets the file-specific one.
        Backup backup;
        try
        {
            // The context is disposed once the tables are read, before the file is touched;
            // AsNoTracking keeps the rows as plain detached objects for serialization.
            await using var db = DbHelper.GetContext();
            backup = new Backup
            {
                Created = DateTime.Now,
                TransportDocuments = await db.Nl.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                TransportDocumentAddresses = await db.NlAdresy.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                TransportDocumentItems = await db.NlItems.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                Checklists = await db.Chl.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                ChecklistItems = await db.ChlItems.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                Protocols = await db.Prot.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                ProtocolValues = await db.ProtValues.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                AccidentReports = await db.Zon.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
                AccidentReportItems = await db.ZonItems.AsNoTracking().OrderBy(a => a.Id).ToListAsync(),
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Reading the data for a backup failed");
            return Result.Fail(new Error(Gen.common_error).CausedBy(ex));
        }

        try
        {
            // File.Create replaces any existing file at this path.
            await using var stream = File.Create(filePath);
            await JsonSerializer.SerializeAsync(stream, backup, JsonOptions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Writing the backup to {FilePath} failed", filePath);
            return Result.Fail(new Error(Gen.backup_writingToFileFailed).CausedBy(ex));
        }

        return Result.Ok(backup);
    }

    public async Task<Result<Backup>> LoadBackupAsync(string filePath)
    {
        // A missing file is checked up front so it gets its own message instead of falling into
        // the read failure.
        if (!File.Exists(filePath))
        {
            return Result.Fail(Gen.restore_fileDoesntExist);
        }

        string json;
        try
        {
            json = await File.ReadAllTextAsync(filePath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Reading the backup {FilePath} failed", filePath);
            return Result.Fail(new Error(Gen.restore_readingFileFailed).CausedBy(ex));
        }

        try
        {
            // Deserialize returns null for a file containing the JSON literal null; that case is
            // reported like a parse error. Tables absent from the JSON keep the empty lists set by
            // Backup's initializers.
            var backup = JsonSerializer.Deserialize<Backup>(json, JsonOptions);
            if (backup is null)
            {
                return Result.Fail(Gen.restore_parsingFileFailed);
            }

            return Result.Ok(backup);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Parsing the backup {FilePath} failed", filePath);
            return Result.Fail(new Error(Gen.restore_parsingFileFailed).CausedBy(ex));
        }
    }

    /// <summary>
    /// A row whose Id is not in the database is added. A row whose Id is there replaces it when
    /// overwrite is true and is skipped otherwise; the child rows of a skipped document are skipped
    /// with it, so none of them lands under another document with that Id. Everything is saved in
    /// one SaveChanges.
    /// </summary>
    public async Task<Result<RestoreReport>> RestoreAsync(Backup backup, bool overwrite)
    {
        try
        {
            await using var db = DbHelper.GetContext();
            // Ids of parent rows skipped because they already exist; the child tables use them.
            // Each set must be filled before its children run, so the order of the list below
            // matters.
            HashSet<object> nl = new(), chl = new(), prot = new(), zon = new();
            var items = new List<RestoreReportItem>
            {
                await RestoreTableAsync(db, backup.TransportDocuments, a => a.Id, Gen.backup_item_transportDocuments, overwrite, nl),
                await RestoreTableAsync(db, backup.TransportDocumentAddresses, a => a.Id, Gen.backup_item_transportDocumentAddresses, overwrite, parentSkipped: a => nl.Contains(a.NlId)),
                await RestoreTableAsync(db, backup.TransportDocumentItems, a => a.Id, Gen.backup_item_transportDocumentItems, overwrite, parentSkipped: a => nl.Contains(a.NlId)),
                await RestoreTableAsync(db, backup.Checklists, a => a.Id, Gen.backup_item_checklists, overwrite, chl),
                await RestoreTableAsync(db, backup.ChecklistItems, a => a.Id, Gen.backup_item_checklistItems, overwrite, parentSkipped: a => chl.Contains(a.ChlId)),
                await RestoreTableAsync(db, backup.Protocols, a => a.Id, Gen.backup_item_protocols, overwrite, prot),
                await RestoreTableAsync(db, backup.ProtocolValues, a => a.Id, Gen.backup_item_protocolValues, overwrite, parentSkipped: a => prot.Contains(a.ProtId)),
                await RestoreTableAsync(db, backup.AccidentReports, a => a.Id, Gen.backup_item_accidentReports, overwrite, zon),
                await RestoreTableAsync(db, backup.AccidentReportItems, a => a.Id, Gen.backup_item_accidentReportItems, overwrite, parentSkipped: a => zon.Contains(a.ZonId)),
            };

            // Rows are only added or changed in the tracker up to here; this one call writes all
            // tables together.
            await db.SaveChangesAsync();
            await ResetIdentitySequencesAsync(db);

            return Result.Ok(new RestoreReport(items));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Restoring the backup failed");
            return Result.Fail(new Error(Gen.common_error).CausedBy(ex));
        }
    }

    private static async Task<RestoreReportItem> RestoreTableAsync<T>(PellatoContext db, List<T>? rows, Func<T, object> getId, string name, bool overwrite,
        HashSet<object>? skippedIds = null, Func<T, bool>? parentSkipped = null)
        where T : class
    {
        int added = 0, replaced = 0, skipped = 0;
        var set = db.Set<T>();

        // A table set to null in the file is treated as empty.
        foreach (var row in rows ?? new List<T>())
        {
            // A child whose parent was skipped is counted as skipped without looking it up in the
            // database.
            if (parentSkipped?.Invoke(row) == true)
            {
                skipped++;
                continue;
            }

            // FindAsync checks the change tracker before the database, so a repeated Id within one
            // backup finds the row added earlier in this loop. Example: two documents with Id 5
            // and overwrite false; the first is added, the second is skipped and 5 is recorded, so
            // every child pointing at 5 is skipped too.
            var existing = await set.FindAsync(getId(row));
            if (existing is null)
            {
                set.Add(row);
                added++;
            }
            else if (overwrite)
            {
                // The backup row's values are copied onto the tracked entity; the backup object
                // itself is not attached.
                db.Entry(existing).CurrentValues.SetValues(row);
                replaced++;
            }
            else
            {
                // Only the parent tables pass a set here; child tables pass null, so their skipped
                // Ids are not kept.
                skippedIds?.Add(getId(row));
                skipped++;
            }
        }

        return new RestoreReportItem(name, added, replaced, skipped);
    }

    /// <summary>
    /// Rows were inserted with their own Ids, which PostgreSQL's identity sequences do not see; each
    /// restored table's sequence is moved past its largest Id so new rows get free Ids. SQLite
    /// needs nothing.
    /// </summary>
    private static async Task ResetIdentitySequencesAsync(PellatoContext db)
    {
        // Any provider other than Npgsql, such as SQLite, returns here.
        if (db.Database.ProviderName != "Npgsql.EntityFrameworkCore.PostgreSQL")
        {
            return;
        }

        var types = new[] { typeof(Nl), typeof(NlAdresy), typeof(NlItems), typeof(Chl), typeof(ChlItems), typeof(Prot), typeof(ProtValues), typeof(Zon), typeof(ZonItems) };
        foreach (var type in types)
        {
            var entity = db.Model.FindEntityType(type)!;
            // Builds a quoted name, e.g. schema s and table T give "s"."T"; without a schema only
            // "T" is quoted.
            var table = entity.GetSchema() is { } schema ? $"\"{schema}\".\"{entity.GetTableName()}\"" : $"\"{entity.GetTableName()}\"";
            // Only the first primary key column is used, so each listed table is expected to have
            // a single-column key.
            var column = entity.FindPrimaryKey()!.Properties[0].GetColumnName();
            // Identifiers come from the model, not from input, so they are written into the text.
            var sql = $"SELECT setval(pg_get_serial_sequence('{table}', '{column}'), (SELECT COALESCE(MAX(\"{column}\"), 0) + 1 FROM {table}), false)";
            // setval with false makes the next generated value exactly MAX+1: a largest Id of 41
            // gives 42 next, and an empty table gives 1.
            await db.Database.ExecuteSqlRawAsync(sql);
        }
    }
}
