/*
 * Entity holding six string values per Version and Un: Sim, Spdm and Spnm, then Lim, Lpdm and
 * Lpnm.
 */
using System;

namespace Data.Models;

public partial class Distances
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? Sim { get; set; }

    public string? Spdm { get; set; }

    public string? Spnm { get; set; }

    public string? Lim { get; set; }

    public string? Lpdm { get; set; }

    public string? Lpnm { get; set; }
}
