/*
 * Mutable record with an int key and a nullable Kod string.
 */
namespace Data.Models;

public partial class Rvety
{
    public int Id { get; set; }

    public string? Kod { get; set; }
}
