/*
 * Row of Lang and Text strings with a nullable long P4Id typed like P4.Id.
 */
namespace Data.Models;

public partial class P4Texty
{
    public int Id { get; set; }

    public long? P4Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
