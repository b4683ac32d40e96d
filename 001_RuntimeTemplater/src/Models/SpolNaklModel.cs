/*
 * Has the same members, types and defaults as NahZapisModel except SafetyMarksTitle2, which it
 * lacks. The two share no base beyond BaseModel, so a change meant for both must be made in each.
 * Titles start null and both DTO lists and the table start empty. The eight legend strings have no
 * initializer, so they start null, with their Enabled flags false.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    public class SpolNaklModel : BaseModel
    {
        public string? ForTitle { get; set; }

        public string? MatterNameTitle { get; set; }

        public string? SecurityMarkTitle { get; set; }

        public string? ImagesDirPath { get; set; }

        public List<BzDto> Znacky { get; set; } = new List<BzDto>();

        /// <summary>
        /// Starts false, and nothing here derives it from any other member.
        /// </summary>
        public bool VersionOlderThan2011 { get; set; }

        public List<ZenrenexDto> Matters { get; set; } = new List<ZenrenexDto>();

        public string? ZenrenexX { get; set; }

        public string? Zenrenex1 { get; set; }

        public string? Zenrenex2 { get; set; }

        public string? Zenrenex3 { get; set; }

        public string? Zenrenex4 { get; set; }

        public string? UnTitle { get; set; }

        public string? NameDescTitle { get; set; }

        public string? ClassTitle { get; set; }

        public string? ClassCodeTitle { get; set; }

        public string? CaseClassTitle { get; set; }

        public string? SafetyMarksTitle { get; set; }

        public string? DeleteMatterTitle { get; set; }

        public string? LegendAllowedTitle { get; set; }

        public string? LegendDenyTitle { get; set; }

        public string? LegendUndecidedTitle { get; set; }

        public string? LegendTransportDenyTitle { get; set; }

        /// <summary>
        /// Each legend flag is separate from its string. Enabling a legend without setting its text
        /// leaves the text null.
        /// </summary>
        public bool Legend1Enabled { get; set; }

        public string Legend1 { get; set; }

        public bool Legend2Enabled { get; set; }

        public string Legend2 { get; set; }

        public bool Legend3Enabled { get; set; }

        public string Legend3 { get; set; }

        public bool Legend4Enabled { get; set; }

        public string Legend4 { get; set; }

        public bool LegendAEnabled { get; set; }

        public string LegendA { get; set; }

        public bool LegendBEnabled { get; set; }

        public string LegendB { get; set; }

        public bool LegendCEnabled { get; set; }

        public string LegendC { get; set; }

        public bool LegendDEnabled { get; set; }

        public string LegendD { get; set; }

        /// <summary>
        /// Only the outer list exists at construction; the caller creates each row list.
        /// </summary>
        public List<List<StringPairDto>> CompatibilityTableData { get; set; } = new List<List<StringPairDto>>();
    }
}
