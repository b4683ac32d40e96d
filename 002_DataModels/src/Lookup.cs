/*
 * Mutable record with a long key, nullable string fields and a nullable int Poradi. Only Id is
 * non-nullable.
 */
using System;

namespace Data.Models;

public partial class Lookup
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Lang { get; set; }

    public string? Type { get; set; }

    public string? Code { get; set; }

    public string? Code2 { get; set; }

    public string? Link { get; set; }

    public string? Text { get; set; }

    public int? Poradi { get; set; }
}
