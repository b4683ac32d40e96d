/*
 * Saves, loads and restores a Backup, each operation returning a FluentResults Result that carries
 * success or errors.
 */
using FluentResults;

namespace Logic.Features.Backup;

public interface IJsonBackupService
{
    Task<Result<Backup>> BackupAsync(string filePath);
    Task<Result<Backup>> LoadBackupAsync(string filePath);
    Task<Result<RestoreReport>> RestoreAsync(Backup backup, bool overwrite);
}
