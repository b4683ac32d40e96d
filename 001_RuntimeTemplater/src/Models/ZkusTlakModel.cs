using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1002 // Do not expose generic lists

    public class ZkusTlakModel : BaseModel
    {
        public string? UnTitle { get; set; }

        public string? NameTitle { get; set; }

        public string? ClassCodeTitle { get; set; }

        public string? MinPressTitle { get; set; }

        public string? MaxWeightTitle { get; set; }

        public string? WithIsolationTitle { get; set; }

        public string? WithoutIsolationTitle { get; set; }

        /// <summary>
        /// Items starts as an empty list, never null, so code that reads it needs no null check
        /// when there are no rows.
        /// </summary>
        public List<ZkusTlakDto> Items { get; set; } = new List<ZkusTlakDto>();
    }
}
