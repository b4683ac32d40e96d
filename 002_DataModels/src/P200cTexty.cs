/*
 * Row of Lang and Text strings with a nullable long P200cId typed like P200c.Id.
 */
namespace Data.Models;

public partial class P200cTexty
{
    public long Id { get; set; }

    public long? P200cId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
