/*
 * Holds Un, Name, P3a and P3b strings, with an IsInTheList flag that starts as false.
 */
namespace RuntimeTemplater.Dtos
{
    public class ForbiddenMatterDto
    {
        public string? Un { get; set; }

        public string? Name { get; set; }

        public string? P3a { get; set; }

        public string? P3b { get; set; }

        public bool IsInTheList { get; set; }
    }
}
