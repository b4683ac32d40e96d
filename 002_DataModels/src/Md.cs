/*
 * Mutable record with a long key and nullable Version, Cislo, Platnost and Ptv strings.
 */
using System;

namespace Data.Models;

public partial class Md
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Cislo { get; set; }

    public string? Platnost { get; set; }

    public string? Ptv { get; set; }
}
