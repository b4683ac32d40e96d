/*
 * Entity holding a Nazev and a Zdroj number against a nullable ChemId.
 */
using System;

namespace Data.Models;

public partial class ChemSyn
{
    public long Id { get; set; }

    public long? ChemId { get; set; }

    public string? Nazev { get; set; }

    public int? Zdroj { get; set; }
}
