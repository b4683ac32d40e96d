/*
 * Mutable record with an int key and nine nullable strings, plus a nullable long NlId typed like
 * Nl.Id.
 */
namespace Data.Models;

public partial class NlAdresy
{
    public int Id { get; set; }

    public long? NlId { get; set; }

    public string? Nazev { get; set; }

    public string? Ulice { get; set; }

    public string? Mesto { get; set; }

    public string? Psc { get; set; }

    public string? Telefon { get; set; }

    public string? Fax { get; set; }

    public string? Ico { get; set; }

    public string? Dic { get; set; }

    public string? Email { get; set; }
}
