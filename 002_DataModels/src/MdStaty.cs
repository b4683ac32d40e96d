/*
 * Mutable record with a nullable long MdId, typed like Md.Id, and three nullable strings.
 */
namespace Data.Models;

public partial class MdStaty
{
    public long Id { get; set; }

    public long? MdId { get; set; }

    public string? Stat { get; set; }

    public string? Prist { get; set; }

    public string? Odst { get; set; }
}
