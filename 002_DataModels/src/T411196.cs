/*
 * Mutable record with a long key and seven nullable strings: Version, Un, Pozn, Trida, KlasKod,
 * ObalSkup and StanKap.
 */
using System;

namespace Data.Models;

public partial class T411196
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? Pozn { get; set; }

    public string? Trida { get; set; }

    public string? KlasKod { get; set; }

    public string? ObalSkup { get; set; }

    public string? StanKap { get; set; }
}
