/*
 * Mutable record with an int key and mostly nullable strings, plus a DateTime Datum, an int
 * RTratKm, shorts Teplota, MrtviP and ZraneniP, and bools Mrtvi, Zraneni and Organy.
 */
using System;

namespace Data.Models;

public partial class Zon
{
    public int Id { get; set; }

    public string? Firma { get; set; }

    public string? Adresa { get; set; }

    public string? Kontakt { get; set; }

    public string? Tel { get; set; }

    public string? Fax { get; set; }

    public string? Druh { get; set; }

    public string? Reg { get; set; }

    public DateTime? Datum { get; set; }

    public string? RMisto { get; set; }

    public string? RMistoT { get; set; }

    public string? RTrat { get; set; }

    public int? RTratKm { get; set; }

    public string? AMisto { get; set; }

    public string? AMistoT { get; set; }

    public string? Mistopis { get; set; }

    public string? Pocasi { get; set; }

    public short? Teplota { get; set; }

    public string? Popis { get; set; }

    public string? PopisT { get; set; }

    public string? Pricina { get; set; }

    public string? PricinaT { get; set; }

    public short? MrtviP { get; set; }

    public short? ZraneniP { get; set; }

    public string? Unik { get; set; }

    public string? Skody { get; set; }

    public string? OrganyAno { get; set; }

    /// <summary>
    /// Mrtvi and Zraneni are set independently of the counts MrtviP and ZraneniP, so a row can hold
    /// Mrtvi false with MrtviP 2. Consumers should decide which field they trust.
    /// </summary>
    public bool? Mrtvi { get; set; }

    public bool? Zraneni { get; set; }

    public bool? Organy { get; set; }
}
