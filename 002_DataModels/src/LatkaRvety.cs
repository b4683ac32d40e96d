/*
 * Mutable data record with a Un string, a nullable int RvetaId of the same type as Rvety.Id, and a
 * short Zavorka.
 */
using System;

namespace Data.Models;

public partial class LatkaRvety
{
    public int Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public int? RvetaId { get; set; }

    public short? Zavorka { get; set; }
}
