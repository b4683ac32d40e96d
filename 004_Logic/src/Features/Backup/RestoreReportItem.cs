/*
 * Counts of records added, replaced and skipped for one named item during a restore.
 */
namespace Logic.Features.Backup;

public record RestoreReportItem(string Name, int Added, int Replaced, int Skipped);
