/*
 * Mutable record with a long key, a short Pos and ten nullable strings. The four Tlak fields and
 * Hmotnost are strings, so numeric use needs parsing.
 */
using System;

namespace Data.Models;

public partial class ZkusTlak
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public short? Pos { get; set; }

    public string? KlasKod { get; set; }

    public string? TlakSmpa { get; set; }

    public string? TlakSbar { get; set; }

    public string? TlakBmpa { get; set; }

    public string? TlakBbar { get; set; }

    public string? Hmotnost { get; set; }

    public string? Odkaz1 { get; set; }

    public string? Odkaz2 { get; set; }
}
