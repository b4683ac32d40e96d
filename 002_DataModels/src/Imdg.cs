/*
 * Entity for one Un within a Version, with P3, P4, P5, P7 and P15 text; the Ems entity's Kod
 * refers to codes held in P15.
 */
using System;

namespace Data.Models;

public partial class Imdg
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? P3 { get; set; }

    public string? P4 { get; set; }

    public string? P5 { get; set; }

    public string? P7 { get; set; }

    public string? P15 { get; set; }
}
