/*
 * Mutable record with a long key and nullable strings, with Level as its only int.
 */
using System;

namespace Data.Models;

public partial class Predpisy
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Lang { get; set; }

    public string? Type { get; set; }

    public string? Kapitola { get; set; }

    public string? Nazev { get; set; }

    public string? Text { get; set; }

    /// <summary>
    /// Poradi is a string here, unlike the int Poradi in Lookup, P15, P3b and P7, so sorting by it
    /// compares text: "10" sorts before "9".
    /// </summary>
    public string? Poradi { get; set; }

    public string? Parent { get; set; }

    public int? Level { get; set; }

    public string? Main { get; set; }
}
