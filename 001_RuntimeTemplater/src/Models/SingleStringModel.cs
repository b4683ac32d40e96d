/*
 * Wraps one content string, set by the only constructor, plus a Style that starts null.
 */
namespace RuntimeTemplater.Models
{
    public class SingleStringModel : BaseModel {
        public SingleStringModel(string content) => Content = content;

        public string? Content { get; set; }

        public string? Style { get; set; }
    }
}
