/*
 * Holds the values for one Code; MinPress is the only numeric field, a nullable decimal, and the
 * rest stay text.
 */
namespace RuntimeTemplater.Dtos
{
    public class T0Dto
    {
        public string? Code { get; set; }

        public decimal? MinPress { get; set; }

        public string? TankThickness { get; set; }

        public string? PressEquipment { get; set; }

        public string? DownSpout { get; set; }

        public string? NextAllowed { get; set; }
    }
}
