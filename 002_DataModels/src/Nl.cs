/*
 * Mutable record with a long key, a nullable Cislo string and six nullable int fields ending in
 * Id. It also has two parallel groups, D1 and D2, and each group holds three Spz strings and three
 * decimal Hmotnost values with V, N and P suffixes.
 */
namespace Data.Models;

public partial class Nl
{
    public long Id { get; set; }

    public string? Cislo { get; set; }

    public int? OdesilatelId { get; set; }

    public int? PrijemceId { get; set; }

    public int? NakladkaId { get; set; }

    public int? VykladkaId { get; set; }

    public int? Dopravce1Id { get; set; }

    public int? Dopravce2Id { get; set; }

    public string? D1SpzTv { get; set; }

    public string? D1SpzN { get; set; }

    public string? D1SpzP { get; set; }

    public decimal? D1HmotnostV { get; set; }

    public decimal? D1HmotnostN { get; set; }

    public decimal? D1HmotnostP { get; set; }

    /// <summary>
    /// The D2 group mirrors the six D1 fields in name suffix and type, so an edit to either group
    /// needs a matching edit to the other.
    /// </summary>
    public string? D2SpzTv { get; set; }

    public string? D2SpzN { get; set; }

    public string? D2SpzP { get; set; }

    public decimal? D2HmotnostV { get; set; }

    public decimal? D2HmotnostN { get; set; }

    public decimal? D2HmotnostP { get; set; }

    public string? PokynyPpn { get; set; }

    public string? Doklady { get; set; }

    public string? Poznamky { get; set; }

    public int? PodlimitId { get; set; }

    public string? Mark { get; set; }

    public string? Archiv { get; set; }
}
