/*
 * Replaces the {0} and {1} placeholders of a template with argument text, and every occurrence is
 * replaced. A null template comes back null. An argument equal to its type's default removes its
 * placeholder instead of filling it.
 */
using System.Text.RegularExpressions;

namespace Logic.Helpers;

public static class StringTemplater
{
    private static readonly Regex Arg1Regex = new Regex("\\{0\\}", RegexOptions.Compiled | RegexOptions.Singleline);
    private static readonly Regex Arg2Regex = new Regex("\\{1\\}", RegexOptions.Compiled | RegexOptions.Singleline);

    public static string? Fill<T>(this string? template, T arg1)
    {
        if (template is null)
        {
            return template;
        }

        // Value types count too: Fill("max {0} t", 0) yields "max  t", since 0 equals
        // default(int).
        if (EqualityComparer<T>.Default.Equals(arg1, default))
        {
            return Arg1Regex.Replace(template, string.Empty);
        }
        else
        {
            return Arg1Regex.Replace(template, arg1!.ToString());
        }
    }

    public static string? Fill<T, K>(string? template, T arg1, K arg2)
    {
        if (template is null)
        {
            return template;
        }

        string tmp1;
        string tmp2;

        if (EqualityComparer<T>.Default.Equals(arg1, default))
        {
            tmp1 = Arg1Regex.Replace(template, string.Empty);
        }
        else
        {
            tmp1 = Arg1Regex.Replace(template, arg1!.ToString());
        }

        // arg1 goes in first, so a {1} inside arg1's text is then replaced by arg2 as well.
        if (EqualityComparer<K>.Default.Equals(arg2, default))
        {
            tmp2 = Arg2Regex.Replace(tmp1, string.Empty);
        }
        else
        {
            tmp2 = Arg2Regex.Replace(tmp1, arg2!.ToString());
        }

        return tmp2;
    }
}
