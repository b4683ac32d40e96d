using System.Text.RegularExpressions;
using Logic.Config;

namespace Logic.Processors;

public static class ZenrenexRidDifferences {
    /// <summary>
    /// RID keeps the text inside {…} and drops […] together with its content. ZENRENEX does the reverse.
    /// The brackets themselves always go, so ZENRENEX turns "a [x] {y}" into "a x ".
    /// </summary>
    public static string? Process(string? text, RuleType ruleType) {
        if (string.IsNullOrEmpty(text)) {
            return text;
        }
        
        return ruleType.Type == RuleNum.RID
            ? HandleContentInBrackets(text, false, true)
            : HandleContentInBrackets(text, true, false);
    }

    private static string? HandleContentInBrackets(string text, bool keepSquareBracketsContent, bool keepCurlyBracesContent) {
        var squarBracketContent = keepSquareBracketsContent ? "$1" : string.Empty;
        var curlyBraceContent = keepCurlyBracesContent ? "$1" : string.Empty;
        return Regex.Replace(Regex.Replace(text, @"\[(.+?)\]", squarBracketContent), @"\{(.+?)\}", curlyBraceContent);
    }
}
