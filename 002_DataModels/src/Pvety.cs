/*
 * Mutable record with a long key and nullable Version, Hveta, Pveta and Trida strings.
 */
using System;

namespace Data.Models;

public partial class Pvety
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Hveta { get; set; }

    public string? Pveta { get; set; }

    public string? Trida { get; set; }
}
