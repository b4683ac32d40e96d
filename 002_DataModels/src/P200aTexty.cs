/*
 * Row of Lang and Text strings with a nullable long P200aId typed like P200a.Id.
 */
namespace Data.Models;

public partial class P200aTexty
{
    public long Id { get; set; }

    public long? P200aId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
