/*
 * Holds two column titles and a list of StringPairDto rows that starts empty, so a view shows no
 * rows until entries are added.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1002 // Do not expose generic lists

    public class TunnelModel : BaseModel
    {
        public string? CodeTitle { get; set; }

        public string? LimitationTitle { get; set; }

        public List<StringPairDto> Tunnels { get; set; } = new List<StringPairDto>();
    }
}
