using Logic.Config;

namespace Logic.HelperModels;

/// <summary>
/// Pairs an PellaToVersion value with its display text.
/// </summary>
public class PellatoVersionDetails
{
    public PellaToVersion Code { get; set; }
    public string Description { get; set; }
}
