/*
 * Entity for one Zenrenex entry, identified by LatkaId together with Version. It holds Un and Nr,
 * the P fields from P3a to P21 (P3, P7, P9 and P15 have lettered parts) and Pozn. It also holds
 * the Cz, De, En, Fr, Sk and Pl strings and further strings such as Rid, Nova, Wgk, Chem, Priz and
 * Hp. Eight bool flags close it, all false by default. DbHelper.CheckDataAsync reports the data as
 * unusable when this table has no rows.
 */
using System;

namespace Data.Models;

public partial class Zenrenex
{
    [Obsolete("Matters are identified by LatkaId and Version.")]
    public long Id { get; set; }

    public string? LatkaId { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? Nr { get; set; }

    public string? P3a { get; set; }

    public string? P3b { get; set; }

    public string? P4 { get; set; }

    public string? P5 { get; set; }

    public string? P6 { get; set; }

    public string? P7 { get; set; }

    public string? P7b { get; set; }

    public string? P8 { get; set; }

    public string? P9a { get; set; }

    public string? P9b { get; set; }

    public string? P10 { get; set; }

    public string? P11 { get; set; }

    public string? P12 { get; set; }

    public string? P13 { get; set; }

    public string? P14 { get; set; }

    public string? P15 { get; set; }

    public string? P15a { get; set; }

    public string? P16 { get; set; }

    public string? P17 { get; set; }

    public string? P18 { get; set; }

    public string? P19 { get; set; }

    public string? P20 { get; set; }

    public string? P21 { get; set; }

    public string? Pozn { get; set; }

    public string? Cz { get; set; }

    public string? De { get; set; }

    public string? En { get; set; }

    public string? Fr { get; set; }

    public string? Sk { get; set; }

    public string? Pl { get; set; }

    public string? Rid { get; set; }

    public string? Nova { get; set; }

    public string? Wgk { get; set; }

    public string? Chem { get; set; }

    public string? Priz { get; set; }

    public string? Hp { get; set; }

    /// <summary>
    /// Only P5, P13 and P16 to P20 have a rid counterpart; the other P fields have none.
    /// </summary>
    public string? P5rid { get; set; }

    public string? P13rid { get; set; }

    public string? P16rid { get; set; }

    public string? P17rid { get; set; }

    public string? P18rid { get; set; }

    public string? P19rid { get; set; }

    public string? P20rid { get; set; }

    /// <summary>
    /// Denied, Not and Only each appear once for Rid and once for Zenrenex; Chyba and Ryba have no
    /// pair.
    /// </summary>
    public bool RidDenied { get; set; }

    public bool ZenrenexDenied { get; set; }

    public bool ZenrenexNot { get; set; }

    public bool RidNot { get; set; }

    public bool ZenrenexOnly { get; set; }

    public bool RidOnly { get; set; }

    public bool Chyba { get; set; }

    public bool Ryba { get; set; }
}
