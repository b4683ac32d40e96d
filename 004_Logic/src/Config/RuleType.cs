/*
 * Pairs a RuleNum with four strings, which stay null until assigned.
 */
namespace Logic.Config;

public class RuleType
{
    public RuleNum Type { get; set; }

    public string C { get; set; } = null!;

    public string Suf { get; set; } = null!;

    public string Text { get; set; } = null!;

    public string AppName { get; set; } = null!;
}
