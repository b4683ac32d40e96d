/*
 * Row of Lang and Text strings with a nullable long P3aId typed like P3a.Id.
 */
namespace Data.Models;

public partial class P3aTexty
{
    public int Id { get; set; }

    public long? P3aId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
