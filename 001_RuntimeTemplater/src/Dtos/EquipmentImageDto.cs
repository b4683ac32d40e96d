/*
 * Pairs an image path, which the constructor requires, with an optional title; both stay settable
 * afterwards.
 */
namespace RuntimeTemplater.Dtos
{
    public class EquipmentImageDto
    {
        public EquipmentImageDto(string imagePath, string? title)
        {
            ImagePath = imagePath;
            Title = title;
        }

        public string ImagePath { get; set; }

        public string? Title { get; set; }
    }
}
