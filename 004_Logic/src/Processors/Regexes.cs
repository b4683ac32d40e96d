/*
 * Holds shared compiled, case-insensitive patterns for values and references in text.
 */
using System.Text.RegularExpressions;

namespace Logic.Processors;

public static class Regexes {
    /// <summary>
    /// Matches the marker "{--none--}" with any surrounding whitespace.
    /// </summary>
    public static readonly Regex SafetyMarksNone = new Regex("\\s*{--none--}\\s*", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Needs at least one dot, so "5.4.1" matches and "5" does not.
    /// </summary>
    public static readonly Regex ZenrenexChapter = new Regex(@"\d{1,2}(\.\d{1,2})+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static readonly Regex VizZenrenexChapter = new Regex(@"viz (?<chapter>\d{1,2}(\.\d{1,2})+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Also matches a chain joined by " a ", such as "viz 5.4.1 a 5.4.2".
    /// </summary>
    public static readonly Regex VizZenrenexChapters = new Regex(@"viz (\d{1,2}(\.\d{1,2})+)(( a (\d{1,2}(\.\d{1,2})+))+)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static readonly Regex VizZu = new Regex(@"viz ZU (?<zu>\d{1,3})", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Captures three or four word characters inside square brackets into the group "code".
    /// </summary>
    public static readonly Regex CodeInSquareBrackets = new Regex(@"\[(?<code>\w{3,4})\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static readonly Regex BrineTroNumber = new Regex(@"\d{4}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// One or two digits, then one or two letters, then an optional digit, for example "2F" or
    /// "10TC1".
    /// </summary>
    public static readonly Regex Case = new Regex(@"\d{1,2}[A-Z]{1,2}\d{0,1}", RegexOptions.IgnoreCase | RegexOptions.Compiled);
}
