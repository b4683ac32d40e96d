/*
 * Mutable record with an int key, Version, Place and Licplate strings, a nullable DateTime Date
 * and a nullable int ChlId.
 */
using System;

namespace Data.Models;

public partial class Prot
{
    public int Id { get; set; }

    public string? Version { get; set; }

    public string? Place { get; set; }

    public DateTime? Date { get; set; }

    public string? Licplate { get; set; }

    public int? ChlId { get; set; }
}
