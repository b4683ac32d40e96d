/*
 * Mutable record with a nullable long PodlimitId typed like Podlimit.Id. Mnozstvi is the only
 * decimal, while P15, P3a, P3b and P4 are strings that share their names with other record
 * classes.
 */
using System;

namespace Data.Models;

public partial class PodlimitItems
{
    public long Id { get; set; }

    public long? PodlimitId { get; set; }

    public string? Item { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? Nr { get; set; }

    public decimal? Mnozstvi { get; set; }

    public string? Jednotky { get; set; }

    public string? Nazev { get; set; }

    public string? P15 { get; set; }

    public string? P3a { get; set; }

    public string? P3b { get; set; }

    public string? P4 { get; set; }
}
