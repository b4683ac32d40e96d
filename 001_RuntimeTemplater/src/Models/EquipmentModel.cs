/*
 * Carries the data for an equipment page: a header title, a logo path, three titled parts each
 * with a list of EquipmentImageDto items, and three footer titles. The item lists start empty
 * rather than null. PartThreeEnabled is a separate flag kept beside the third part's title and
 * list.
 */
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
    public class EquipmentModel : BaseModel
    {
        public string? HeaderTitle { get; set; }

        public string? SoldarelLogoPath { get; set; }

        public string? PartOneTitle { get; set; }

        public string? PartTwoTitle { get; set; }

        public bool PartThreeEnabled { get; set; }
        public string? PartThreeTitle { get; set; }

        public string? FooterTitleOne { get; set; }

        public string? FooterTitleTwo { get; set; }

        public string? FooterTitleThree { get; set; }

        public List<EquipmentImageDto> PartOneItems { get; set; } = new List<EquipmentImageDto>();

        public List<EquipmentImageDto> PartTwoItems { get; set; } = new List<EquipmentImageDto>();

        public List<EquipmentImageDto> PartThreeItems { get; set; } = new List<EquipmentImageDto>();
    }
}
