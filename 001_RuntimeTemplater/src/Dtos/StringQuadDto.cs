/*
 * Holds a Description with two values and a Hint, all nullable strings.
 */
namespace RuntimeTemplater.Dtos
{
    public class StringQuadDto
    {
        public string? Description { get; set; }

        public string? ValueOne { get; set; }

        public string? ValueTwo { get; set; }

        public string? Hint { get; set; }
    }
}
