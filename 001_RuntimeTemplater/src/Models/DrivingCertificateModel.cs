/*
 * Adds a text and an image path to the shared page data of BaseModel.
 */
namespace RuntimeTemplater.Models
{
    public class DrivingCertificateModel : BaseModel
    {
        public string? Text { get; set; }
        public string? ImagePath { get; set; }
    }
}
