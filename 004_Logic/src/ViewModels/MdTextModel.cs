using Logic.Helpers;

namespace Logic.ViewModels;

/// <summary>
/// One language version of an agreement; Text is decrypted and FullHtml rendered on first use.
/// </summary>
public class MdTextModel
{
    public string? Nazev { get; set; }
    public string? Lang { get; set; }
    public DecryptableText Text { get; set; }
    public LazyText FullHtml { get; } = new();
}
