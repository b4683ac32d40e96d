/*
 * Adds an error title and message to the shared page data of BaseModel.
 */
namespace RuntimeTemplater.Models
{
    public class ErrorModel : BaseModel
    {
        public string? ErrorTitle { get; set; }

        public string? ErrorMessage { get; set; }
    }
}
