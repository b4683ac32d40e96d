/*
 * Computes an under-limit quantity by multiplying an amount by a factor chosen from the
 * under-limit category, with a higher factor for certain UN numbers in category 1.
 */
namespace Logic.Processors;

public static class UnderLimit
{
    private const int _categoryMultiplier_0 = -1;
    private const int _categoryMultiplier_1 = 50;
    private const int _categoryMultiplier_2 = 3;
    private const int _categoryMultiplier_3 = 1;
    private const int _categoryMultiplier_4 = 0;

    private static readonly string[] _specialMatters = { "0081", "0082", "0084", "0241", "0331", "0332", "0482", "1005", "1017", "0081" };

    private const int _specialMattersMultiplier = 20;

    /// <returns>should return -1 if there is no limit</returns>
    public static decimal Calculate(string underLimitCategory, string un, decimal amount) {
        // For example, category "1" with UN "0081" uses 20, so 2.5 gives 50. Category "2" with 4
        // gives 12, and category "0" gives -1.
        var multiplier = GetMultiplier(un, underLimitCategory);

        // no limit, return -1
        if (multiplier < 0) {
            return -1;
        }

        var underLimit = amount * multiplier;

        // return 0 if multiplication yielded some belowzero number
        return underLimit < 0 ? 0 : underLimit;
    }

    private static int GetMultiplier(string un, string underLimitCategory) {
        if (underLimitCategory == "1" && _specialMatters.Contains(un)) {
            return _specialMattersMultiplier;
        }

        // An unknown category, including null, uses multiplier 0, so the result is 0.
        return underLimitCategory switch {
            "0" => _categoryMultiplier_0,
            "1" => _categoryMultiplier_1,
            "2" => _categoryMultiplier_2,
            "3" => _categoryMultiplier_3,
            "4" => _categoryMultiplier_4,
            _ => _categoryMultiplier_4
        };
    }
}
