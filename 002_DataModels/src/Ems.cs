using System;

namespace Data.Models;

/// <summary>
/// An IMDG EmS schedule: a fire (F-) or spillage (S-) code of one version.
/// </summary>
public partial class Ems
{
    public long Id { get; set; }

    public string? Version { get; set; }

    /// <summary>
    /// The code as Imdg.P15 names it, e.g. "F-E" or "S-D".
    /// </summary>
    public string? Kod { get; set; }
}
