/*
 * Carries titles, the Znacky list of BzDto, the Matters list of ZenrenexDto, legend texts with
 * their flags and a compatibility table for one view. Both DTO lists and the table start empty,
 * and the titles start null. The eight legend strings are declared without a nullable mark but
 * have no initializer, so they too start null. Their eight Enabled flags start false.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    /// <summary>
    /// Shares the legend titles, Zenrenex texts and compatibility table with NahZapisTableModel, but the
    /// two have no common base beyond BaseModel, so a change to one does not reach the other.
    /// </summary>
    public class NahZapisModel : BaseModel
    {
        public string? ForTitle { get; set; }

        public string? MatterNameTitle { get; set; }

        public string? SecurityMarkTitle { get; set; }

        /// <summary>
        /// A plain string; nothing here checks it or combines it with the Znacky entries.
        /// </summary>
        public string? ImagesDirPath { get; set; }

        public List<BzDto> Znacky { get; set; } = new List<BzDto>();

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

        public string? SafetyMarksTitle2 { get; set; }

        public string? DeleteMatterTitle { get; set; }

        public string? LegendAllowedTitle { get; set; }

        public string? LegendDenyTitle { get; set; }

        public string? LegendUndecidedTitle { get; set; }

        public string? LegendTransportDenyTitle { get; set; }

        /// <summary>
        /// Each legend string has its own Enabled flag, set independently. Enabling a legend
        /// without setting its text leaves the text null.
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
        /// Only the outer list exists at construction. The caller creates each row list, and rows
        /// may differ in length.
        /// </summary>
        public List<List<StringPairDto>> CompatibilityTableData { get; set; } = new List<List<StringPairDto>>();
    }
}
