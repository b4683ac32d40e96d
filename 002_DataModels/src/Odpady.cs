/*
 * Mutable record with a long key and eight nullable strings. Two of the fields, Nazev and Poz,
 * come as pairs with Cz and En suffixes.
 */
namespace Data.Models;

public partial class Odpady
{
    public long Id { get; set; }

    public string? Kod { get; set; }

    public string? Laga { get; set; }

    public string? Bas { get; set; }

    public string? SezOdpadu { get; set; }

    public string? NazevCz { get; set; }

    public string? NazevEn { get; set; }

    public string? PozCz { get; set; }

    public string? PozEn { get; set; }
}
