/*
 * Turns a tank code into localized explanation lines, one per code part. GetPartOfTankCode splits
 * the code after removing the (+) and (M) markers, and with onlyCode false turns each part into a
 * lookup key suffix. GetTankCodeTipParts fetches the five words from the tanks-code-matter group,
 * and GetTankCodeTip joins them.
 */
using Data.Contexts;
using Logic.HelperModels;

namespace Logic.Helpers;

public static class TankCodes
{
    public static string GetTankCodeTip(PellatoContext db, string tankCode, LanguageCode lang, string lineBreak)
    {
        List<string> tippParts = GetTankCodeTipParts(db, tankCode, lang);

        // String.Join treats null entries as empty strings, so a part with no word still leaves
        // its line break.
        return String.Join(lineBreak, tippParts);
    }

    public static List<string> GetTankCodeTipParts(PellatoContext db, string tankCode, LanguageCode lang)
    {
        string? GetPart(int part)
        {
            return Data.DbHelper.GetWord(db, "STankCode" + GetPartOfTankCode(tankCode, part, false), "tanks-code-matter", lang.ToString());
        }

        List<string?> ret = new List<string?>
        {
            GetPart(1),
        };

        string? p1 = GetPart(2);
        string? p2 = GetPartOfTankCode(tankCode, 2, true);

        // The second part's word carries a {0} placeholder, which is filled with the raw part,
        // e.g. "4" from "L4BN".
        ret.Add(StringTemplater.Fill(p1, p2));

        ret.Add(GetPart(3));
        ret.Add(GetPart(4));
        ret.Add(GetPart(5));

        return ret!;
    }

    public static string? GetPartOfTankCode(string code, int part, bool onlyCode)
    {
        bool contains_plus = code.Contains("(+)");
        bool contains_flow = code.Contains("(M)");

        string mukaru = code.Replace("(+)", "");
        mukaru = mukaru.Replace("(M)", "");

        string? ret = "";

        switch (part)
        {
            case 1:
                ret = Common.Substring(mukaru, 0, 1);
                break;
            case 2:
                // Part 2 is everything between the first character and the last two: "L10CH" gives
                // "10", with "C" as part 3 and "H" as part 4.
                ret = Common.Substring(mukaru, 1, mukaru.Length - 3);
                break;
            case 3:
                ret = Common.Substring(mukaru, mukaru.Length - 2, 1);
                break;
            case 4:
                ret = Common.Substring(mukaru, mukaru.Length - 1, 1);
                break;
            case 5:
                ret = contains_plus ? "P" : (contains_flow ? "M" : "");
                break;
        }

        if (string.IsNullOrEmpty(ret))
        {
            return ret;
        }

        // The key gets prefix 3 for codes starting with L or S and prefix 2 otherwise, then the
        // part, then its number; part 2 becomes N unless it is X or G. For "L4BN", part 1 gives
        // "3L1" and part 2 gives "3N2"; a code with (+) gives part 5 "P5".
        if (!onlyCode)
        {
            if (part == 2 && ret != "X" && ret != "G")
            {
                ret = "N";
            }
            if (part < 5)
            {
                if (mukaru.Substring(0, 1) == "L" || mukaru.Substring(0, 1) == "S")
                {
                    ret = "3" + ret;
                }
                else
                {
                    ret = "2" + ret;
                }
            }
            ret += part;
        }

        return ret;
    }
}
