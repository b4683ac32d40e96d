/*
 * Groups strings under a Name into Prevention, Reaction, Storage and Removal lists, each created
 * empty so callers can add items without null checks.
 */
using System.Collections.Generic;

namespace RuntimeTemplater.Dtos
{
    public class PVetaDto
    {
        public string? Name { get; set; }

        public List<string> Prevention { get; set; } = new List<string>();

        public List<string> Reaction { get; set; } = new List<string>();

        public List<string> Storage { get; set; } = new List<string>();

        public List<string> Removal { get; set; } = new List<string>();
    }
}
