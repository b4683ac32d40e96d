/*
 * Mutable record with a long key, Version, Trida and Kod strings, and a collection of P4Texty
 * rows.
 */
using System;

namespace Data.Models;

public partial class P4
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Trida { get; set; }

    public string? Kod { get; set; }

    /// <summary>
    /// Starts as an empty List, so it is non-null on a new instance.
    /// </summary>
    public virtual ICollection<P4Texty> P4Texty { get; set; } = new List<P4Texty>();
}
