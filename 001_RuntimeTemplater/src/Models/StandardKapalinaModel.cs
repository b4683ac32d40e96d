/*
 * Holds column titles, a list of StandardKapalinaDto items and an AssList string. Items has no
 * initializer, so it is null until assigned and must be set before a reader enumerates it.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class StandardKapalinaModel : BaseModel
    {
        public string? UnTitle { get; set; }

        public string? NameTitle { get; set; }

        public string? DescTitle { get; set; }

        public string? ClassTitle { get; set; }

        public string? ClassCodeTitle { get; set; }

        public string? CaseClassTitle { get; set; }

        public string? SolidTitle { get; set; }

        public List<StandardKapalinaDto> Items { get; set; }

        public string? AssList { get; set; }
    }
}
