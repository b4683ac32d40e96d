/*
 * Mutable record with an int key and a nullable Kod string.
 */
namespace Data.Models;

public partial class Svety
{
    public int Id { get; set; }

    public string? Kod { get; set; }
}
