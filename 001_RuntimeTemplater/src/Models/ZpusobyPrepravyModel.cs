/*
 * Extends BaseModel with a Heading, a None text and a WaysOfTransport list created empty; CA1002
 * is turned off for the public List.
 */
using System.Collections.Generic;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1002 // Do not expose generic lists

    public class ZpusobyPrepravyModel : BaseModel
    {
        public string? Heading { get; set; }

        public string? None { get; set; }

        public List<string> WaysOfTransport { get; set; } = new List<string>();
    }
}
