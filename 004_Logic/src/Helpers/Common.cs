/*
 * Static string and number helpers that mostly turn null, empty, out-of-range or unparsable input
 * into a fixed fallback (null, an empty array, 0 or -1) instead of throwing, and log parse
 * failures. The logger is taken from DI the first time the class is used, so DI.RegisterLogger
 * must have run before any helper here is called. GetBrowserLinkType sorts a navigation target by
 * testing it against three regexes in a fixed order, so the first match wins.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Logic.Helpers;

public static class Common
{
    private static readonly ILogger _logger;

    /// <summary>
    /// Runs on first use of any member; if no logger factory is registered yet, GetLogger throws
    /// and every later call to this class fails with a type-initialization error.
    /// </summary>
    static Common()
    {
        _logger = DI.GetLogger(typeof(Logic.Helpers.Common));
    }

    /// <summary>
    /// Checks run in order: null or empty, the literal "blank", then the chapter, number and case
    /// patterns. A url matching several patterns gets the earliest type, and anything else is
    /// Invalid.
    /// </summary>
    public static BrowserLinkType GetBrowserLinkType(this string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            _logger.LogDebug("WebBrowser navigating: invalid url > " + url);
            return BrowserLinkType.Invalid;
        }

        if (url == "blank")
        {
            _logger.LogDebug("WebBrowser navigating: blank");
            return BrowserLinkType.Blank;
        }

        if (Processors.Regexes.ZenrenexChapter.IsMatch(url))
        {
            _logger.LogDebug("WebBrowser navigating: kapitola " + url);
            return BrowserLinkType.Kapitola;
        }

        if (Processors.Regexes.BrineTroNumber.IsMatch(url))
        {
            _logger.LogDebug("WebBrowser navigating: latka " + url);
            return BrowserLinkType.Latka;
        }

        if (Processors.Regexes.Case.IsMatch(url))
        {
            _logger.LogDebug("WebBrowser navigating: obal " + url);
            return BrowserLinkType.Obal;
        }

        _logger.LogDebug("WebBrowser navigating: invalid url > " + url);
        return BrowserLinkType.Invalid;
    }

    /// <summary>
    /// The index is 1-based: "a;b;c" with ';' and index 2 gives "b", and an index above the word
    /// count gives null. Empty words are kept, so "a;;b" with index 2 gives "".
    /// </summary>
    public static string? StringExtractWord(string inputText, int index, char delimiter)
    {
        if (string.IsNullOrEmpty(inputText))
        {
            return null;
        }

        var words = inputText.Split(delimiter);

        if (index <= words.Length)
        {
            return words[index - 1];
        }

        return null;
    }

    /// <summary>
    /// Every '.' becomes ',' before parsing with the current culture. Null input makes double.Parse
    /// throw, so it is logged like any unparsable text and the result is 0.
    /// </summary>
    public static double StringToDoubleSafely(string? inputString)
    {
        try
        {
            return double.Parse(inputString?.Replace('.', ',')!);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Couldn't parse {nameof(inputString)} \"{inputString}\" to a double");
            return 0;
        }
    }

    /// <summary>
    /// Convert.ToInt32 turns null into 0. Non-numeric or out-of-range text is logged and gives -1,
    /// so 0 and -1 mean different things.
    /// </summary>
    public static int StringToIntSafely(string? inputString)
    {
        try
        {
            return Convert.ToInt32(inputString);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Couldn't parse {nameof(inputString)} \"{inputString}\" to an int");
            return -1;
        }
    }

    /// <summary>
    /// Null gives 0; a value outside int range, such as 3000000000, overflows, is logged and gives
    /// -1.
    /// </summary>
    public static int LongToIntSafely(long? input)
    {
        if (input == null)
        {
            return 0;
        }

        try
        {
            return Convert.ToInt32(input);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Couldn't parse {nameof(input)} \"{input}\" to an int");
            return -1;
        }
    }

    /// <summary>
    /// Null gives 0, and fractions round to the nearest even number (2.5 gives 2, 3.5 gives 4).
    /// Values beyond int range are logged and give -1.
    /// </summary>
    public static int DecimalToIntSafely(decimal? input)
    {
        try
        {
            return Convert.ToInt32(input);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Couldn't parse {nameof(input)} \"{input}\" to an int");
            return -1;
        }
    }

    /// <summary>
    /// A negative start is moved to 0, and a length running past the end is cut to the rest of the
    /// string. Null comes back for a negative length, empty input or a start past the last
    /// character, so ("abcdef", 4, 10) gives "ef" and ("abc", 3, 1) gives null.
    /// </summary>
    public static string? Substring(string? input, int startIndex, int length)
    {
        if (startIndex < 0)
        {
            startIndex = 0;
        }

        if (length < 0)
        {
            return null;
        }

        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        if (startIndex > input.Length - 1)
        {
            return null;
        }

        if (startIndex + length > input.Length)
        {
            return input.Substring(startIndex);
        }

        return input.Substring(startIndex, length);
    }

    public static int StringLength(string? input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return 0;
        }

        return input.Length;
    }

    /// <summary>
    /// Unlike the three-argument overload, a negative start throws here. A start at or past the
    /// length gives null, not "", so ("abc", 3) gives null.
    /// </summary>
    public static string? Substring(string? input, int startIndex)
    {
        if (startIndex < 0)
        {
            throw new ArgumentException("Start index cannot be null", nameof(startIndex));
        }

        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        if (startIndex > input.Length - 1)
        {
            return null;
        }

        return input.Substring(startIndex, input.Length - startIndex);
    }

    /// <summary>
    /// Empty pieces are dropped, so "a,,b" split on ',' gives ["a", "b"]; null or empty input gives
    /// an empty array.
    /// </summary>
    public static string[] Split(string? input, params char[] delimiters)
    {
        return string.IsNullOrEmpty(input)
            ? Array.Empty<string>()
            : input.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Unlike the Split overloads, empty pieces between adjacent delimiters are kept, because
    /// Regex.Split returns them.
    /// </summary>
    public static string[] SplitWithRegex(string input, string delimiterPattern, RegexOptions options = RegexOptions.None)
    {
        if (string.IsNullOrEmpty(input))
        {
            return Array.Empty<string>();
        }

        return Regex.Split(input, delimiterPattern, options);
    }

    public static string[] Split(string? input, params string[] delimiters)
    {
        return string.IsNullOrEmpty(input)
            ? Array.Empty<string>()
            : input.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// An empty search value gives false here, where string.Contains would give true.
    /// </summary>
    public static bool Contains(string? input, string? value, bool ignoreCase = false)
    {
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }

        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        return ignoreCase
            ? input.Contains(value, StringComparison.OrdinalIgnoreCase)
            : input.Contains(value);
    }

    /// <summary>
    /// Empty input or an empty prefix gives false. Otherwise the culture-sensitive
    /// string.StartsWith overload decides.
    /// </summary>
    public static bool StartsWith(string? input, string? value)
    {
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }

        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        return input.StartsWith(value);
    }

    /// <summary>
    /// Only the first occurrence changes: ("a-b-c", "-", "+") gives "a+b-c". Input without a match
    /// comes back unchanged.
    /// </summary>
    public static string? ReplaceFirst(string? input, string search, string replace)
    {
        if (string.IsNullOrEmpty(input))
        {
            return input;
        }

        var index = input.IndexOf(search);

        if (index < 0)
        {
            return input;
        }

        return input.Substring(0, index) + replace + input.Substring(index + search.Length);
    }

    /// <summary>
    /// No failure is reported: TryParse leaves res at default(T), so an unknown name gives the
    /// enum's zero value.
    /// </summary>
    public static T TypeParseEnum<T>(this string? value) where T : struct
    {
        Enum.TryParse<T>(value, out var res);
        return res;
    }

    /// <summary>
    /// Only the first character is upper-cased, using the current culture. Null, empty or
    /// whitespace-only input comes back unchanged.
    /// </summary>
    public static string? FirstCharToUpper(string? input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return input;
        }

        if (input.Length == 1)
        {
            return input.ToUpper();
        }

        return input.First().ToString().ToUpper() + input.Substring(1);
    }

    /// <summary>
    /// Runs of spaces collapse because Split drops empty entries: "a  b c" gives "a, b, c".
    /// </summary>
    public static string? AddCommasToSpaceSeparatedValues(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        var elements = Split(text, ' ');

        return string.Join(", ", elements);
    }

    /// <summary>
    /// Null and empty values are skipped, so no separators double up: ("-", "a", "", "b") gives
    /// "a-b".
    /// </summary>
    public static string JoinAndRemoveEmptyEntries(string separator, params string[] values)
    {
        var nonEmptyValues = values.Where(a => !string.IsNullOrEmpty(a));
        return string.Join(separator, nonEmptyValues);
    }
}
