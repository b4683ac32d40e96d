/*
 * Mutable record with an int key and twenty-four nullable strings: Version, Bz and twenty-two
 * Z-prefixed fields. Each Z field is its own property, so code that handles them as a set must
 * list them one by one.
 */
using System;

namespace Data.Models;

public partial class SpolNakl
{
    public int Id { get; set; }

    public string? Version { get; set; }

    public string? Bz { get; set; }

    /// <summary>
    /// The Z fields are declared in text order, not numeric order. Z14 follows Z1 and Z411 follows
    /// Z41, so Z3 comes only after Z23.
    /// </summary>
    public string? Z1 { get; set; }

    public string? Z14 { get; set; }

    public string? Z15 { get; set; }

    public string? Z16 { get; set; }

    public string? Z21 { get; set; }

    public string? Z22 { get; set; }

    public string? Z23 { get; set; }

    public string? Z3 { get; set; }

    public string? Z41 { get; set; }

    public string? Z411 { get; set; }

    public string? Z42 { get; set; }

    public string? Z43 { get; set; }

    public string? Z51 { get; set; }

    public string? Z52 { get; set; }

    public string? Z521 { get; set; }

    public string? Z61 { get; set; }

    public string? Z62 { get; set; }

    public string? Z7a { get; set; }

    public string? Z7b { get; set; }

    public string? Z7c { get; set; }

    public string? Z8 { get; set; }

    public string? Z9 { get; set; }
}
