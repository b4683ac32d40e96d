/*
 * Holds a header, column titles, a list of T0Dto rows and a list of notes for one table view, with
 * ViewAll starting false. Both lists start empty, and Notes accepts null entries.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class PokProPremCist0Model : BaseModel
    {
        public bool ViewAll { get; set; }

        public string? Header { get; set; }

        public string? CodeTitle { get; set; }

        public string? MinPressTitle { get; set; }

        public string? TankThicknessTitle { get; set; }

        public string? PressEquipmentTitle { get; set; }

        public string? DownSpoutTitle { get; set; }

        public string? NextAllowedTitle { get; set; }

        public List<T0Dto> Items { get; set; } = new List<T0Dto>();

        public List<string?> Notes { get; set; } = new List<string?>();
    }
}
