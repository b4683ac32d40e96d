/*
 * Holds a header, column titles, a list of T50Dto rows and a list of notes, both lists starting
 * empty. Notes accepts null entries as in the 0 model, but there is no ViewAll flag here.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class PokProPremCist50Model : BaseModel
    {
        public string? Header { get; set; }

        public string? UnTitle { get; set; }

        public string? MatterTitle { get; set; }

        public string? MaxPressTitle { get; set; }

        public string? UnderSlotTitle { get; set; }

        public string? PressEquipmentTitle { get; set; }

        public string? MaxFillingTitle { get; set; }

        public string? MaxPressLinkTitle { get; set; }

        public List<T50Dto> Items { get; set; } = new List<T50Dto>();

        public List<string?> Notes { get; set; } = new List<string?>();
    }
}
