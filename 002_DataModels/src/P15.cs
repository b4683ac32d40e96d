/*
 * Mutable record with a long key, nullable Version, Kod, Trida, Limit and Spec strings, and an int
 * Poradi.
 */
using System;

namespace Data.Models;

public partial class P15
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Kod { get; set; }

    public string? Trida { get; set; }

    public string? Limit { get; set; }

    public string? Spec { get; set; }

    public int? Poradi { get; set; }
}
