using CommunityToolkit.Mvvm.ComponentModel;
using Logic.HelperModels;
using Logic.HelperModels.Dto;

namespace Logic.ViewModels;

/// <summary>
/// A node of the multilateral agreement tree: either a header (IsHeader, HeaderTitle) holding
/// agreements in Children, or one agreement with its texts in several languages.
/// </summary>
public partial class MdModel : ObservableObject
{
    private List<MdTextModel> _texts = new();
    private List<string?> _availableLanguages = new();

    public long MdId { get; set; }
    public string? Cislo { get; set; }
    public string? Platnost { get; set; }
    public string? Ptv { get; set; }
    public MdType Type { get; set; }

    /// <summary>
    /// Kept as a list, so the same text objects (and their cached HTML) are returned each time.
    /// </summary>
    public IEnumerable<MdTextModel> Texts
    {
        get => _texts;
        set => _texts = value?.ToList() ?? new();
    }

    public IEnumerable<string?> AvailableLanguages
    {
        get => _availableLanguages;
        set => _availableLanguages = value?.ToList() ?? new();
    }

    [ObservableProperty]
    private string? _selectedLanguage;

    public bool IsHeader { get; set; }
    public string HeaderTitle { get; set; }
    public bool IsValidToday { get; set; }

    public List<MdModel> Children { get; set; } = new();

    /// <summary>
    /// What the tree shows: the header title, or the number with the name in the chosen language.
    /// </summary>
    [ObservableProperty]
    private string? _displayName;

    /// <summary>
    /// The text in SelectedLanguage; false when there is none.
    /// </summary>
    public bool TryGetMdTextBySelectedLanguage(out MdTextModel? text)
    {
        text = _texts.FirstOrDefault(a => a.Lang == SelectedLanguage);
        return text != null;
    }

    /// <summary>
    /// Uses the name in the given language, else the one in SelectedLanguage.
    /// </summary>
    public void UpdateDisplayName(LanguageCode lang)
    {
        if (IsHeader)
        {
            DisplayName = HeaderTitle;
            return;
        }

        var text = _texts.FirstOrDefault(a => a.Lang == lang.ToString())
                   ?? _texts.FirstOrDefault(a => a.Lang == SelectedLanguage);
        DisplayName = string.IsNullOrEmpty(text?.Nazev) ? Cislo : $"{Cislo} - {text.Nazev}";
    }

    public override string ToString() => DisplayName ?? Cislo ?? HeaderTitle ?? string.Empty;
}
