/*
 * Holds six nullable strings for one named entry: SoVo, SoKus, VoVo, VoKus and Pozn.
 */
namespace RuntimeTemplater.Dtos
{
    public class P7Dto
    {
        public string? Name { get; set; }

        public string? SoVo { get; set; }

        public string? SoKus { get; set; }

        public string? VoVo { get; set; }

        public string? VoKus { get; set; }

        public string? Pozn { get; set; }
    }
}
