using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1002 // Do not expose generic lists
#pragma warning disable CA1819 // Properties should not return arrays

    /// <summary>
    /// Holds the table part of NahZapisModel, with the same names and types for the legend titles,
    /// the four Zenrenex texts and the compatibility rows.
    /// </summary>
    public class NahZapisTableModel : BaseModel
    {
        public string? LegendAllowedTitle { get; set; }

        public string? LegendDenyTitle { get; set; }

        public string? LegendUndecidedTitle { get; set; }

        public string? LegendTransportDenyTitle { get; set; }

        public string? Zenrenex1 { get; set; }

        public string? Zenrenex2 { get; set; }

        public string? Zenrenex3 { get; set; }

        public string? Zenrenex4 { get; set; }

        public List<List<StringPairDto>> CompatibilityTableData { get; set; } = new List<List<StringPairDto>>();
    }
}
