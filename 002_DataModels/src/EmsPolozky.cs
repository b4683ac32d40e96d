using System;

namespace Data.Models;

/// <summary>
/// An item of an Ems schedule: the n of MainEmsModel's FireTyp{n} (F- schedule) or LeakTyp{n}
/// (S- schedule). A row also switches its item's row on where the model has an Enabled flag.
/// </summary>
public partial class EmsPolozky
{
    public long Id { get; set; }

    public long? EmsId { get; set; }

    public int? Cislo { get; set; }

    /// <summary>
    /// 1, 2 or 3 for the One, Two or Three form of the item; null where the model has no form.
    /// </summary>
    public int? Forma { get; set; }

    /// <summary>
    /// The UN numbers of item 13 (special cases), as one text, e.g. "1090, 1093".
    /// </summary>
    public string? Un { get; set; }
}
