/*
 * Mutable record with a long key and a nullable string NlId.
 */
namespace Data.Models;

public partial class Podlimit
{
    public long Id { get; set; }

    public string? NlId { get; set; }
}
