namespace Logic.Features.Backup;

/// <summary>
/// The outcome of a restore: one item per table with its added, replaced and skipped rows.
/// </summary>
public class RestoreReport
{
    public RestoreReport(IReadOnlyList<RestoreReportItem> items)
    {
        Items = items;
    }

    public IReadOnlyList<RestoreReportItem> Items { get; }
}
