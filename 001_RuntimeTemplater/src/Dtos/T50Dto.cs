/*
 * Holds one Un's Text with four MinPress variants (M, V, Ss, I), then UnderSlot, PressEquipment
 * and MaxFilling, every one a nullable string.
 */
namespace RuntimeTemplater.Dtos
{
    public class T50Dto
    {
        public string? Un { get; set; }

        public string? Text { get; set; }

        public string? MinPressM { get; set; }

        public string? MinPressV { get; set; }

        public string? MinPressSs { get; set; }

        public string? MinPressI { get; set; }

        public string? UnderSlot { get; set; }

        public string? PressEquipment { get; set; }

        public string? MaxFilling { get; set; }
    }
}
