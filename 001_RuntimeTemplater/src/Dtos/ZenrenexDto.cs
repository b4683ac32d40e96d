/*
 * Holds an entry's long Id with its Un, Name, Class, ClassCode, CaseClass and two SafetyMarks
 * strings.
 */
namespace RuntimeTemplater.Dtos
{
    public class ZenrenexDto
    {
        public long Id { get; set; }

        public string? Un { get; set; }

        public string? Name { get; set; }

        public string? Class { get; set; }

        public string? ClassCode { get; set; }

        public string? CaseClass { get; set; }

        public string? SafetyMarks { get; set; }

        public string? SafetyMarks2 { get; set; }
    }
}
