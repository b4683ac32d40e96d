/*
 * Holds only a header and a list of nullable note strings that starts empty.
 */
using System.Collections.Generic;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class PokProPremCist75Model : BaseModel
    {
        public string? Header { get; set; }

        public List<string?> Notes { get; set; } = new List<string?>();
    }
}
