/*
 * Holds a header, name texts, an image string, a text and two lists of nullable strings. Both
 * lists start empty and may hold null entries.
 */
using System.Collections.Generic;

namespace RuntimeTemplater.Models
{
    public class ObalyModel : BaseModel
    {
        public string? Header { get; set; }

        public string? NameImage { get; set; }

        public string? NameTop { get; set; }

        public string? NameBottom { get; set; }

        public string? ZenrenexText { get; set; }

        public List<string?> ItemsTop { get; set; } = new List<string?>();

        public List<string?> ItemsBottom { get; set; } = new List<string?>();
    }
}
