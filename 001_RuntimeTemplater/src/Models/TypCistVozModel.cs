/*
 * Holds a code, section and item titles, a row count and a comment list for one view, with no
 * logic of its own. RowCount is a plain int starting at zero and is not computed from Comments or
 * anything else, so the caller must keep it in step with the data. Comments is a nullable list
 * that starts null and may hold null entries.
 */
using System.Collections.Generic;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class TypCistVozModel : BaseModel
    {
        public string? Code { get; set; }

        public string? MainTitle { get; set; }

        public string? TechSpecTitle { get; set; }

        public string? RequestsTitle { get; set; }

        public string? CommentsTitle { get; set; }

        public int RowCount { get; set; }

        public List<string?>? Comments { get; set; }

        public string? ElecAccessTitle { get; set; }

        public string? ElecAccess1Title { get; set; }

        /// <summary>
        /// ElecAccess21/22, ElecAccess91/92 and BreakSystem11/12 are fixed properties rather than
        /// list entries, so adding a title means adding a property.
        /// </summary>
        public string? ElecAccess21Title { get; set; }

        public string? ElecAccess22Title { get; set; }

        public string? ElecAccess3Title { get; set; }

        public string? ElecAccess4Title { get; set; }

        public string? ElecAccess5Title { get; set; }

        public string? ElecAccess6Title { get; set; }

        public string? ElecAccess7Title { get; set; }

        public string? ElecAccess8Title { get; set; }

        public string? ElecAccess9Title { get; set; }

        public string? ElecAccess91Title { get; set; }

        public string? ElecAccess92Title { get; set; }

        public string? BreakSystemTitle { get; set; }

        public string? BreakSystem1Title { get; set; }

        public string? BreakSystem11Title { get; set; }

        public string? BreakSystem12Title { get; set; }

        public string? FirePreventTitle { get; set; }

        /// <summary>
        /// The numbered FirePrevent titles in this class start at 3.
        /// </summary>
        public string? FirePrevent3Title { get; set; }

        public string? FirePrevent4Title { get; set; }

        public string? FirePrevent5Title { get; set; }

        public string? FirePrevent6Title { get; set; }

        public string? FirePrevent7Title { get; set; }

        public string? SpeedLimiterTitle { get; set; }

        public string? EquipmentJoinTitle { get; set; }

        public string? FuelDangerPreventionTitle { get; set; }
    }
}
