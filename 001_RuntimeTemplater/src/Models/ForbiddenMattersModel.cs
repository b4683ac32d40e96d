/*
 * Holds a heading, a transport-denied text and a list of ForbiddenMatterDto entries that starts
 * empty.
 */
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
    public class ForbiddenMattersModel : BaseModel
    {
        public string? Heading { get;  set; }
        public string? TransportDenied { get;  set; }
        public List<ForbiddenMatterDto> Matters { get;  set; } = new List<ForbiddenMatterDto>();
    }
}
