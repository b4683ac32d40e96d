/*
 * Mutable record with an int key, Version, Un and Synonyma1 strings, an int Poradi and a short Mn.
 */
using System;

namespace Data.Models;

public partial class Synonyma
{
    public int Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public int? Poradi { get; set; }

    public string? Synonyma1 { get; set; }

    public short? Mn { get; set; }
}
