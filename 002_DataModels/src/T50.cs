/*
 * Mutable record with a long key and fourteen nullable strings, ending with Cz, En, De, Sk and Pl.
 * TlakM, TlakV, TlakSs and TlakI are strings as well, so any numeric use must parse them first.
 */
using System;

namespace Data.Models;

public partial class T50
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public string? TlakM { get; set; }

    public string? TlakV { get; set; }

    public string? TlakSs { get; set; }

    public string? TlakI { get; set; }

    public string? Otvory { get; set; }

    public string? Odl { get; set; }

    public string? Stup { get; set; }

    public string? Cz { get; set; }

    public string? En { get; set; }

    public string? De { get; set; }

    public string? Sk { get; set; }

    public string? Pl { get; set; }
}
