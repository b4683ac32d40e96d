namespace Data.Models;

public partial class P3bTexty
{
    public int Id { get; set; }

    /// <summary>
    /// Follows P3b.Id (long), even though this row's own Id is int.
    /// </summary>
    public long? P3bId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
