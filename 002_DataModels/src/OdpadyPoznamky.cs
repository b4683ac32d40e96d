/*
 * Mutable record with a long key, a string LatkaId and PozCz and PozEn strings.
 */
namespace Data.Models;

public partial class OdpadyPoznamky
{
    public long Id { get; set; }

    public string? LatkaId { get; set; }

    public string? PozCz { get; set; }

    public string? PozEn { get; set; }
}
