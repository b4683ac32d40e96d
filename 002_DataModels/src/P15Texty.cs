/*
 * Row of Lang and Text strings with a nullable long P15Id typed like P15.Id.
 */
namespace Data.Models;

public partial class P15Texty
{
    public int Id { get; set; }

    public long? P15Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
