/*
 * Row of Lang and Text strings with a nullable long P200bId typed like P200b.Id.
 */
namespace Data.Models;

public partial class P200bTexty
{
    public long Id { get; set; }

    public long? P200bId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
