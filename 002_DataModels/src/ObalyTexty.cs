/*
 * Row of Lang and Text strings with a nullable long ObalyId typed like Obaly.Id.
 */
namespace Data.Models;

public partial class ObalyTexty
{
    public long Id { get; set; }

    public long? ObalyId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
