/*
 * Holds a header, column titles, a list of T23Dto rows and two note lists, all three lists
 * starting empty. Unlike the notes in the 0 and 50 models, Notes1 and Notes2 are typed as
 * non-nullable strings. This model has no ViewAll flag.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class PokProPremCist23Model : BaseModel
    {
        public string? Header { get; set; }

        public string? UnTitle { get; set; }

        public string? MatterTitle { get; set; }

        public string? MinPressTitle { get; set; }

        public string? MinSizeTitle { get; set; }

        public string? DownSpoutTitle { get; set; }

        public string? PressRequestTitle { get; set; }

        public string? FillingLimitTitle { get; set; }

        public string? ControlledTempTitle { get; set; }

        public string? CriticalTempTitle { get; set; }

        public List<T23Dto> Items { get; set; } = new List<T23Dto>();

        public List<string> Notes1 { get; set; } = new List<string>();

        public List<string> Notes2 { get; set; } = new List<string>();
    }
}
