/*
 * Holds a text, validity strings and a list of MdState rows, each row made of three nullable
 * strings.
 */
using System.Collections.Generic;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    public class MdModel : BaseModel
    {
        public string? Text { get; set; }

        public string? TitlePlatnost { get; set; }

        public string? Platnost { get; set; }

        public string? TitlePtv { get; set; }

        public string? Ptv { get; set; }

        public string TitleSeznamStatu { get; set; } = "";

        public string? TitleStat { get; set; }

        public string? TitlePrist { get; set; }

        public string? TitleOdst { get; set; }

        /// <summary>
        /// Starts as an empty list but is typed nullable, so a caller may still set it to null.
        /// TitleSeznamStatu is the only string here with a non-null default.
        /// </summary>
        public List<MdState>? Staty { get; set; } = new List<MdState>();

        public class MdState
        {
            public string? Nazev { get; set; }

            public string? Prist { get; set; }

            public string? Odst { get; set; }
        }
    }
}
