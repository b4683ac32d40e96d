/*
 * Holds the column titles and the PVetaDto rows for one table. The list starts empty and the
 * titles start null, so a view gets no rows unless entries are added.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    public class PvetyModel : BaseModel
    {
        public string? SentenceTitle { get; set; }

        public string? GuideTitle { get; set; }

        public string? PreventionTitle { get; set; }

        public string? ReactionTitle { get; set; }

        public string? StorageTitle { get; set; }

        public string? RemovalTitle { get; set; }

        public List<PVetaDto> PVety { get; set; } = new List<PVetaDto>();
    }
}
