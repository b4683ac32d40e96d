/*
 * Mutable record with a long key and twelve nullable strings and no other numeric field. Values
 * such as Lc50, ZkusTlak and ProvTlak are held as text, so any numeric use must parse them first.
 */
using System;

namespace Data.Models;

public partial class P200a
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? KlasKod { get; set; }

    public string? Lc50 { get; set; }

    public string? Lahve { get; set; }

    public string? TrubNad { get; set; }

    public string? TlakSudy { get; set; }

    public string? SvazLahvi { get; set; }

    public string? Perioda { get; set; }

    public string? ZkusTlak { get; set; }

    public string? ProvTlak { get; set; }

    public string? Zupb { get; set; }
}
