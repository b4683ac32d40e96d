/*
 * Mutable record pairing a nullable long MdId, typed like Md.Id, with a Un string.
 */
namespace Data.Models;

public partial class MdLatky
{
    public long Id { get; set; }

    public long? MdId { get; set; }

    public string? Un { get; set; }
}
