using Logic.Localization;

namespace Logic.HelperModels;

/// <summary>
/// A language the program knows. Two instances are equal when their Code is equal.
/// AllLanguages holds the six data languages and SystemDefault; SupportedUiLanguages holds the
/// languages the user interface can be switched to.
/// </summary>
public sealed class Language : IEquatable<Language>
{
    public static readonly Language SystemDefault = new(LanguageCode.SystemDefault, null, "");
    public static readonly Language Czech = new(LanguageCode.CZ, "Čeština", "cs");
    public static readonly Language English = new(LanguageCode.EN, "English", "en");
    public static readonly Language German = new(LanguageCode.DE, "Deutsch", "de");
    public static readonly Language Slovak = new(LanguageCode.SK, "Slovenčina", "sk");
    public static readonly Language French = new(LanguageCode.FR, "Français", "fr");
    public static readonly Language Polish = new(LanguageCode.PL, "Polski", "pl");

    public static List<Language> AllLanguages { get; } = new() { SystemDefault, Czech, English, German, Slovak, French, Polish };

    public static List<Language> SupportedUiLanguages { get; } = new() { Czech, English, German, Slovak, French, Polish };

    private readonly string? _name;

    private Language(LanguageCode code, string? name, string cultureCode)
    {
        Code = code;
        _name = name;
        CultureCode = cultureCode;
    }

    public LanguageCode Code { get; }

    /// <summary>
    /// Culture name for CultureInfo.CreateSpecificCulture, e.g. "cs".
    /// </summary>
    public string CultureCode { get; }

    /// <summary>
    /// The language's own name; SystemDefault is named in the current UI language.
    /// </summary>
    public string Name => _name ?? Gen.settings_theme_systemDefault;

    public bool Equals(Language? other) => other is not null && other.Code == Code;

    public override bool Equals(object? obj) => Equals(obj as Language);

    public override int GetHashCode() => Code.GetHashCode();

    public static bool operator ==(Language? left, Language? right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(Language? left, Language? right) => !(left == right);

    public override string ToString() => Name;
}
