/*
 * Mutable record with a long key, Version and Kod strings, an int Index, a decimal Tlak and four
 * more nullable strings.
 */
using System;

namespace Data.Models;

public partial class P10
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Kod { get; set; }

    public int? Index { get; set; }

    public decimal? Tlak { get; set; }

    public string? TloNadr { get; set; }

    public string? OdlPret { get; set; }

    public string? SpodVyp { get; set; }

    public string? DalPok { get; set; }
}
