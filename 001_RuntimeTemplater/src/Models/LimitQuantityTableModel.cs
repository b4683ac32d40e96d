/*
 * Carries titles, image paths, an Id and the two flags DenyLqEnabled and AllInfo. The strings stay
 * null and the flags false until they are set. It adds no behaviour of its own to what BaseModel
 * provides.
 */
namespace RuntimeTemplater.Models
{
    public class LimitQuantityTableModel : BaseModel
    {
        public string? GroupCases2011Title { get; set; }

        public string? InnerCases2011Title { get; set; }

        public string? InnerCaseTitle { get; set; }

        public string? Piece2011Title { get; set; }

        public bool DenyLqEnabled { get; set; }

        public string? DenyLqTitle { get; set; }

        public string? Id { get; set; }

        public string? Marking2011ImagePath { get; set; }

        public string? Marking2011Title { get; set; }

        public string? MarkingPlane2011ImagePath { get; set; }
        
        public string? MarkingPlane2011Title { get; set; }

        public bool AllInfo { get; set; }

        public string? SignCar11Title { get; set; }

        public string? SingCar11Image1Path { get; set; }

        public string? SingCar11Image2Path { get; set; }
    }
}
