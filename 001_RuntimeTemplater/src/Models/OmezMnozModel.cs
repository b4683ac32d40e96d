/*
 * Holds titles, image path strings, flags and P7Dto items for one view. Items has no initializer,
 * so unlike the lists of most other models here it is null until a caller assigns it. Readers must
 * not enumerate it before then.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays

    public class OmezMnozModel : BaseModel
    {
        public string? Id { get; set; }

        public string? Un { get; set; }

        /// <summary>
        /// NahZapisModel and SpolNaklModel name their flag VersionOlderThan2011, so code setting it
        /// across models must use each exact name.
        /// </summary>
        public bool VersionLowerThan2011 { get; set; }

        public string? CodeTitle { get; set; }

        public string? GroupCasesTitle { get; set; }

        public string? InnerCasesTitle { get; set; }

        public string? InnerCaseTitle { get; set; }

        public string? PieceTitle { get; set; }

        public bool ViewAll { get; set; }

        public List<P7Dto> Items { get; set; }

        public string? WithoutExceptionTitle { get; set; }

        public string? Description1Title { get; set; }

        public string? Description2Title { get; set; }

        public string? Description3Title { get; set; }

        public string? Description4Title { get; set; }

        public bool RuleTypeIsZenrenex { get; set; }

        public string? DenyLqTitle { get; set; }

        public string? PieceMarkingImagePath { get; set; }

        public string? PieceMarkingTitle { get; set; }

        public string? PieceMarkingMoreImagePath { get; set; }

        public string? PieceMarkingMoreTitle { get; set; }

        public string? DescriptionTitle { get; set; }

        public string? SignCar11Title { get; set; }

        /// <summary>
        /// These are two separate image path properties rather than a list, so a third image would
        /// need a new property.
        /// </summary>
        public string? SignCar11ImagePath1 { get; set; }

        public string? SignCar11ImagePath2 { get; set; }

        public string? LimitQantityTableContent { get; set; }

        /// <summary>
        /// The only flag in this class that starts true; ViewAll, RuleTypeIsZenrenex and
        /// VersionLowerThan2011 start false.
        /// </summary>
        public bool ZenrenexTextContentEnabled { get; set; } = true;

        public string? ZenrenexTextContent { get; set; }
    }
}
