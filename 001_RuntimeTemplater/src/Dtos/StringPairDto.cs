namespace RuntimeTemplater.Dtos
{
    public class StringPairDto
    {
        public StringPairDto()
        {
        }

        /// <summary>
        /// The first argument is the Value, the second the Description.
        /// </summary>
        public StringPairDto(string value, string description)
        {
            Value = value;
            Description = description;
        }

        public string? Value { get; set; }

        public string? Description { get; set; }
    }
}
