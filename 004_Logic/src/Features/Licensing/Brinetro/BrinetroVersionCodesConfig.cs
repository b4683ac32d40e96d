/*
 * Holds the table of version codes used for key derivation, one entry per year, edition and rule.
 * Lookup takes the first entry matching all three values. A combination with no entry makes key
 * derivation throw.
 */
using System.Collections.Generic;
using Logic.Config;

namespace Logic.Features.Licensing.Brinetro;

/// <summary>
/// One table row: the year, edition and rule, plus the code combined with text by the base-36 digit
/// routine. The code must be at least as long as that text.
/// </summary>
internal class BrinetroVersionCode
{
    public int Year { get; set; }
    public PellaToVersion Version { get; set; }
    public RuleNum Rule { get; set; }
    public string Code { get; set; }

    public BrinetroVersionCode(int year, PellaToVersion version, RuleNum rule, string code)
    {
        Year = year;
        Version = version;
        Rule = rule;
        Code = code;
    }
}

internal class BrinetroVersionCodesConfig
{
    /// <summary>
    /// The table covers 2021, 2023 and 2025, each with Light, Profi, Check and Ultra under ZENRENEX
    /// only, so other years or rules have no code. The list is static and shared across the whole
    /// process.
    /// </summary>
    public static List<BrinetroVersionCode> Codes { get; } = new()
    {
        new BrinetroVersionCode(2021, PellaToVersion.Light, RuleNum.ZENRENEX, "PLACEHLD01"),
        new BrinetroVersionCode(2021, PellaToVersion.Profi, RuleNum.ZENRENEX, "PLACEHLD02"),
        new BrinetroVersionCode(2021, PellaToVersion.Check, RuleNum.ZENRENEX, "PLACEHLD03"),
        new BrinetroVersionCode(2021, PellaToVersion.Ultra, RuleNum.ZENRENEX, "PLACEHLD04"),

        new BrinetroVersionCode(2023, PellaToVersion.Light, RuleNum.ZENRENEX, "PLACEHLD05"),
        new BrinetroVersionCode(2023, PellaToVersion.Profi, RuleNum.ZENRENEX, "PLACEHLD06"),
        new BrinetroVersionCode(2023, PellaToVersion.Check, RuleNum.ZENRENEX, "PLACEHLD07"),
        new BrinetroVersionCode(2023, PellaToVersion.Ultra, RuleNum.ZENRENEX, "PLACEHLD08"),
      
        new BrinetroVersionCode(2025, PellaToVersion.Light, RuleNum.ZENRENEX, "PLACEHLD09"),
        new BrinetroVersionCode(2025, PellaToVersion.Profi, RuleNum.ZENRENEX, "PLACEHLD10"),
        new BrinetroVersionCode(2025, PellaToVersion.Check, RuleNum.ZENRENEX, "PLACEHLD11"),
        new BrinetroVersionCode(2025, PellaToVersion.Ultra, RuleNum.ZENRENEX, "PLACEHLD12"),
    };
}
