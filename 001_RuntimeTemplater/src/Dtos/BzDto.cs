/*
 * Holds one named record's values as nullable strings: an ImagePath, a merged title and value that
 * sit beside the FirstFourMerged flag, and the numbered Z fields.
 * ReplaceNullStringPropertiesWithEmptyString uses reflection on the runtime type, so it also
 * reaches string properties that a subclass adds. It leaves the bool flag as it is.
 */
namespace RuntimeTemplater.Dtos
{
    public class BzDto
    {
        public string? Name { get; set; }

        public string? ImagePath { get; set; }

        public bool FirstFourMerged { get; set; }

        public string? FirstFourMergedTitle { get; set; }

        public string? FirstFourMergedValue { get; set; }

        public string? Z1 { get; set; }

        public string? Z14 { get; set; }

        public string? Z15 { get; set; }

        public string? Z16 { get; set; }

        public string? Z21 { get; set; }

        public string? Z3 { get; set; }

        public string? Z41 { get; set; }

        public string? Z411 { get; set; }

        public string? Z42 { get; set; }

        public string? Z43 { get; set; }

        public string? Z51 { get; set; }

        public string? Z52 { get; set; }

        public string? Z521 { get; set; }

        public string? Z61 { get; set; }

        public string? Z62 { get; set; }

        public string? Z7a { get; set; }

        public string? Z8 { get; set; }

        public string? Z9 { get; set; }

        /// <summary>
        /// Sets every string property that is null to an empty string.
        /// </summary>
        public void ReplaceNullStringPropertiesWithEmptyString()
        {
            foreach (var property in GetType().GetProperties())
            {
                // CanWrite skips get-only string properties, which SetValue would reject. Because
                // only null values are tested, a string that is already empty or filled keeps its
                // value.
                if (property.PropertyType == typeof(string) && property.CanWrite && property.GetValue(this) == null)
                {
                    property.SetValue(this, "");
                }
            }
        }
    }
}
