/*
 * Mutable data record with a Un string, a nullable int SvetaId of the same type as Svety.Id, and a
 * short Zavorka.
 */
using System;

namespace Data.Models;

public partial class LatkaSvety
{
    public int Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public int? SvetaId { get; set; }

    public short? Zavorka { get; set; }
}
