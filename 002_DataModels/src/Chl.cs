/*
 * Entity for one Chl record. It has a nullable Date with an Under flag, Place, two Licplate values
 * and TranType. The Tra group holds name, address, Ico and two Dri values. The Rec group has an
 * Ico, while the Sen group has only name and address. Load, Unload and a nullable NlId follow,
 * then the numbered items, ProtAtt and DriverSay.
 */
using System;

namespace Data.Models;

public partial class Chl
{
    public int Id { get; set; }

    public DateTime? Date { get; set; }

    public bool? Under { get; set; }

    public string? Place { get; set; }

    public string? Licplate { get; set; }

    public string? Licplate2 { get; set; }

    public string? TranType { get; set; }

    public string? TraName { get; set; }

    public string? TraAdd { get; set; }

    public string? TraIco { get; set; }

    public string? TraDri { get; set; }

    public string? TraDri2 { get; set; }

    public string? SenName { get; set; }

    public string? SenAdd { get; set; }

    public string? RecName { get; set; }

    public string? RecAdd { get; set; }

    public string? RecIco { get; set; }

    public string? Load { get; set; }

    public string? Unload { get; set; }

    public int? NlId { get; set; }

    public short? Item13 { get; set; }

    public short? Item14 { get; set; }

    public short? Item15 { get; set; }

    public short? Item16 { get; set; }

    public short? Item17 { get; set; }

    public short? Item18 { get; set; }

    public short? Item19 { get; set; }

    public short? Item20 { get; set; }

    public short? Item21 { get; set; }

    public short? Item22 { get; set; }

    public short? Item23 { get; set; }

    public short? Item24 { get; set; }

    public short? Item25 { get; set; }

    public short? Item26 { get; set; }

    public short? Item27 { get; set; }

    public short? Item28 { get; set; }

    public short? Item29 { get; set; }

    public short? Item30 { get; set; }

    public short? Item31 { get; set; }

    /// <summary>
    /// The short items run from Item13 to Item31 and then jump to Item39, so no field exists for 32
    /// to 38. Item40 and Item41 switch to strings.
    /// </summary>
    public short? Item39 { get; set; }

    public string? Item40 { get; set; }

    public string? Item41 { get; set; }

    public string? ProtAtt { get; set; }

    public string? DriverSay { get; set; }
}
