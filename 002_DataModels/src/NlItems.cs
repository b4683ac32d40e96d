/*
 * Mutable record with an int key and a nullable long NlId typed like Nl.Id. It mixes int, decimal,
 * string and bool fields, and all of them are nullable.
 */
namespace Data.Models;

public partial class NlItems
{
    public int Id { get; set; }

    public long? NlId { get; set; }

    public int? Pol { get; set; }

    public string? Nazev { get; set; }

    public int? LatkaId { get; set; }

    public string? DruhObalu { get; set; }

    public int? PocetKs { get; set; }

    public decimal? Brutto { get; set; }

    public decimal? Hmotnost { get; set; }

    public decimal? Objem { get; set; }

    public string? Onlyname { get; set; }

    public string? Text { get; set; }

    public string? TextNad { get; set; }

    public string? TextLang { get; set; }

    public string? Lang { get; set; }

    /// <summary>
    /// Ryba is a nullable bool, so it has three states: true, false and null for unset.
    /// </summary>
    public bool? Ryba { get; set; }
}
