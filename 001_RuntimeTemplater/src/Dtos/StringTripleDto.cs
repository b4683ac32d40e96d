/*
 * Holds a Description with two values, all nullable strings.
 */
namespace RuntimeTemplater.Dtos
{
    public class StringTripleDto
    {
        public string? Description { get; set; }

        public string? ValueOne { get; set; }

        public string? ValueTwo { get; set; }
    }
}
