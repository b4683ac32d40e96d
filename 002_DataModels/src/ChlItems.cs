/*
 * Entity for one item under a ChlId. It carries a LatkaId, an Item number, Nazev, Un and the P3a,
 * P3b, P4 and P15 strings, plus a decimal Pocet with a PocetN flag and a Unit.
 */
using System;

namespace Data.Models;

public partial class ChlItems
{
    public int Id { get; set; }

    public int? ChlId { get; set; }

    public int? LatkaId { get; set; }

    public int? Item { get; set; }

    public string? Nazev { get; set; }

    public string? Un { get; set; }

    public string? P3a { get; set; }

    public string? P3b { get; set; }

    public string? P4 { get; set; }

    public string? P15 { get; set; }

    public decimal? Pocet { get; set; }

    public bool PocetN { get; set; }

    public string? Unit { get; set; }
}
