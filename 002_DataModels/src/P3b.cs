/*
 * Mutable record with a long key, three strings, an int Poradi and a collection of P3bTexty rows.
 */
using System;

namespace Data.Models;

public partial class P3b
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Trida { get; set; }

    public string? Kod { get; set; }

    public int? Poradi { get; set; }

    /// <summary>
    /// Starts as an empty List, so a new instance can be enumerated or added to without a null
    /// check.
    /// </summary>
    public virtual ICollection<P3bTexty> P3bTexty { get; set; } = new List<P3bTexty>();
}
