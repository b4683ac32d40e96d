/*
 * Row of Lang and Text strings with a nullable long P20Id typed like P20.Id.
 */
namespace Data.Models;

public partial class P20Texty
{
    public int Id { get; set; }

    public long? P20Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
