/*
 * Mutable record with an int key and six nullable strings: Psc1, Mesto, Okres, Posta, Kraj and
 * Statut.
 */
namespace Data.Models;

public partial class Psc
{
    public int Id { get; set; }

    public string? Psc1 { get; set; }

    public string? Mesto { get; set; }

    public string? Okres { get; set; }

    public string? Posta { get; set; }

    public string? Kraj { get; set; }

    public string? Statut { get; set; }
}
