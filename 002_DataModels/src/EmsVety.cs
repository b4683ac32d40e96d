using System;

namespace Data.Models;

/// <summary>
/// A row caption of the EmS page.
/// </summary>
public partial class EmsVety
{
    public long Id { get; set; }

    /// <summary>
    /// The MainEmsModel field it captions, e.g. "FireTitle1", "FireTyp9Title" or "LeakTyp18SubTitle".
    /// </summary>
    public string? Kod { get; set; }
}
