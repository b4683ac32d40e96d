/*
 * Entity for one Chem record of a Version. It holds the LatkaId, Un, Cas, Einecs and Ecc values,
 * the Clp group (H, Klas, Euh, Syg, Symbol, Info) and the Dsd group (Klas, R, S, Symbol), all as
 * nullable strings.
 */
using System;

namespace Data.Models;

public partial class Chem
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? LatkaId { get; set; }

    public string? Un { get; set; }

    public string? Cas { get; set; }

    public string? Einecs { get; set; }

    public string? Ecc { get; set; }

    public string? ClpH { get; set; }

    public string? ClpKlas { get; set; }

    public string? ClpEuh { get; set; }

    public string? ClpSyg { get; set; }

    public string? ClpSymbol { get; set; }

    public string? ClpInfo { get; set; }

    public string? DsdKlas { get; set; }

    public string? DsdR { get; set; }

    public string? DsdS { get; set; }

    public string? DsdSymbol { get; set; }
}
