/*
 * Mutable record with a long key, a nullable decimal Tlak and thirteen nullable strings, ending
 * with Cz, En, De, Sk and Pl.
 */
using System;

namespace Data.Models;

public partial class T23
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    /// <summary>
    /// Tlak is the only decimal field, so it is the only value here that can be compared or summed
    /// without parsing text.
    /// </summary>
    public decimal? Tlak { get; set; }

    public string? TloNadr { get; set; }

    public string? SpodVyp { get; set; }

    public string? PojTlak { get; set; }

    public string? LimPln { get; set; }

    public string? RizTepl { get; set; }

    public string? KriTepl { get; set; }

    public string? Cz { get; set; }

    public string? En { get; set; }

    public string? De { get; set; }

    public string? Sk { get; set; }

    public string? Pl { get; set; }
}
