/*
 * Mutable record with a nullable long IdOdpadu typed like Odpady.Id, plus LatkaId, PozCz, Un and
 * Nr strings.
 */
namespace Data.Models;

public partial class OdpadyVazby
{
    public long Id { get; set; }

    public long? IdOdpadu { get; set; }

    public string? LatkaId { get; set; }

    public string? PozCz { get; set; }

    public string? Un { get; set; }

    public string? Nr { get; set; }
}
