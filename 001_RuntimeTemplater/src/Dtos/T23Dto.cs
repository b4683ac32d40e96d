/*
 * Holds one Un's Matter with MinPress, MinSize, DownSpout, PressRequest, FillingLimit,
 * ControlledTemp and CriticalTemp, all kept as nullable strings rather than numbers.
 */
namespace RuntimeTemplater.Dtos
{
    public class T23Dto
    {
        public string? Un { get; set; }

        public string? Matter { get; set; }

        public string? MinPress { get; set; }

        public string? MinSize { get; set; }

        public string? DownSpout { get; set; }

        public string? PressRequest { get; set; }

        public string? FillingLimit { get; set; }

        public string? ControlledTemp { get; set; }

        public string? CriticalTemp { get; set; }
    }
}
