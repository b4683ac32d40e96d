/*
 * Splits raw Zenrenex field text into items, with one method per field using that field's
 * separator. Most fields split on spaces, P5 splits on '+', P9a on both space and '=', and P6
 * splits on spaces after CleanP6 has processed it.
 */
using Logic.Processors;

namespace Logic.Helpers;

public static class Splitter
{
    public static string[] GetP3bItems(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP5Items(string? value)
    {
        return SplitIntoItems(value, '+');
    }

    public static string[] GetP6Items(string? value)
    {
        string stripedValue = ZenrenexFieldCleaner.CleanP6(value, true);
        return SplitIntoItems(stripedValue, ' ');
    }

    public static string[] GetP8Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP9aItems(string? value)
    {
        // For example, "A=1 B" gives "A", "1" and "B".
        return SplitIntoItems(value, ' ', '=');
    }

    public static string[] GetP9bItems(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP10Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP11Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP12Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP13Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP16Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP17Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP18Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    public static string[] GetP19Items(string? value)
    {
        return SplitIntoItems(value, ' ');
    }

    //// Private methods ////

    private static string[] SplitIntoItems(string? value, params char[] separators)
    {
        // Null input yields an empty array.
        if (value is null)
        {
            return Array.Empty<string>();
        }

        string cleanedText = Clean(value);
        // RemoveEmptyEntries collapses runs of separators and drops leading or trailing ones, but
        // items are not trimmed: for P5, "A\r\n+B" becomes "A " and "B".
        string[] items = cleanedText.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        return items;
    }

    private static string Clean(string value)
    {
        // They sometimes uses \r\n as separator
        return value.Replace("\r\n", " ");
    }
}
