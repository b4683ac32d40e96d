/*
 * Carries the display strings for one distances view as nullable properties with no initializers.
 * Every member starts null, so a reader must handle any that were never assigned.
 */
namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    /// <summary>
    /// Adds only properties to BaseModel; nothing here validates or formats the values.
    /// </summary>
    public class MainDistancesModel : BaseModel
    {
        public string? SmallPillsTitle { get; set; }

        public string? SmallPillsInfoTitle { get; set; }

        public string? LargePillsTitle { get; set; }

        public string? LargePillsInfoTitle { get; set; }

        public string? FirstTitle { get; set; }

        public string? ThenTitle { get; set; }

        public string? DayTitle { get; set; }

        public string? NightTitle { get; set; }

        public string? KmTitle { get; set; }

        public string? Sim { get; set; }

        public string? Spdm { get; set; }

        public string? Spnm { get; set; }

        public string? Lim { get; set; }

        public string? Lpdm { get; set; }

        public string? Lpnm { get; set; }

        public string? Bv3ImageBase64 { get; set; }

        public string? OchrVzdContent { get; set; }
    }
}
