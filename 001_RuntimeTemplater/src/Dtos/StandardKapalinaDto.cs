/*
 * Holds one entry's Un, Name, Desc, Class, ClassCode, CaseClass and Solid as nullable strings, all
 * null until set.
 */
namespace RuntimeTemplater.Dtos
{
    public class StandardKapalinaDto
    {
        public string? Un { get; set; }

        public string? Name { get; set; }

        public string? Desc { get; set; }

        public string? Class { get; set; }

        public string? ClassCode { get; set; }

        public string? CaseClass { get; set; }

        public string? Solid { get; set; }
    }
}
