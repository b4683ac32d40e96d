/*
 * Mutable record with a nullable int ZonId typed like Zon.Id, a nullable long LatkaId and four
 * nullable strings.
 */
namespace Data.Models;

public partial class ZonItems
{
    public int Id { get; set; }

    public int? ZonId { get; set; }

    public long? LatkaId { get; set; }

    public string? Mnozstvi { get; set; }

    public string? ZadrProst { get; set; }

    public string? Material { get; set; }

    public string? Selhani { get; set; }
}
