using System;

namespace Logic.Helpers;

/// <summary>
/// Formats byte counts with 1024-based units.
/// </summary>
public static class FileSizeConverter
{
    private static readonly string[] SizeSuffixes =
        {
            "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB"
        };

    /// <param name="value">An unsigned, 64-bit integer that represents a number of bytes.</param>
    /// <param name="decimalPlaces">How many decimal places to round to when showing the value.</param>
    /// <returns>A string representing the given number of bytes in a human-readable format using binary (1024-based) notation.</returns>
    /// <example>DisplayBytes(32);  // returns "32.0 bytes"</example>
    /// <example>DisplayBytes(2048);  // returns "2.0 KB"</example>
    /// <example>DisplayBytes(3400);  // returns "3.3 KB"</example>
    /// <example>DisplayBytes(4089449);  // returns "3.9 MB"</example>
    public static string DisplayBytes(long value, int decimalPlaces = 1)
    {
        if (decimalPlaces < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(decimalPlaces));
        }

        // A negative value formats its magnitude and prefixes "-".
        if (value < 0)
        {
            return $"-{DisplayBytes(-value, decimalPlaces)}";
        }

        if (value == 0)
        {
            return string.Format("{0:n" + decimalPlaces + "} bytes", 0);
        }

        // mag is 0 for bytes, 1 for KB, 2, for MB, etc.
        int mag = (int)Math.Log(value, 1024);

        // 1L << (mag * 10) == 2 ^ (10 * mag)
        // pak je-li self 3400, pak mag = 1, protoze 3400 je vice nez 1024
        // 1024 == 1 KB dle logiky, 1 << (1 * 10) == 1024, protoze 2^10 == 1024
        decimal adjustedSize = (decimal)value / (1L << (mag * 10));

        // Rounds up a unit when the rounded figure would show four digits. 1023 bytes gives mag 0
        // and 1023 ≥ 1000, so the result is 1023/1024 and shows "1.0 KB". 3400 gives 3400/1024 ≈
        // 3.32, shown as "3.3 KB".
        if (Math.Round(adjustedSize, decimalPlaces) >= 1000)
        {
            mag += 1;
            adjustedSize /= 1024;
        }

        // The "n" format uses the current culture's separators.
        return string.Format("{0:n" + decimalPlaces + "} {1}", adjustedSize, SizeSuffixes[mag]);
    }
}
