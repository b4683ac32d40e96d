/*
 * Holds the text of one ERG entry: its number and name, plus pairs of section titles and contents,
 * all as nullable strings. PotentionalHazardsTitle and EmergencyResonseTitle stand alone with no
 * matching content property. The nested ErgChapter type is declared here as well.
 */
namespace RuntimeTemplater.Models
{
    public class ErgModel : BaseModel
    {
        public string? ErgNumber { get; set; }
        public string? ErgName { get; set; }
        public string? PotentionalHazardsTitle { get; set; }
        public string? HealthHazardsTitle { get; set; }
        public string? HealthHazardsContent { get; set; }
        public string? FireOrExplosionHazardsTitle { get; set; }
        public string? FireOrExplosionHazardsContent { get; set; }
        public string? PublicSafetyTitle { get; set; }
        public string? PublicSafetyContent { get; set; }
        public string? ProtectiveClothingTitle { get; set; }
        public string? ProtectiveClothingContent { get; set; }
        public string? EvacuationTitle { get; set; }
        public string? EvacuationContent { get; set; }
        public string? EmergencyResonseTitle { get; set; }

        public string? FireTitle { get; set; }
        public string? FireContent { get; set; }
        public string? SpillOrLeakTitle { get; set; }
        public string? SpillOrLeakContent { get; set; }
        public string? FirstAidTitle { get; set; }
        public string? FirstAidContent { get; set; }

        /// <summary>
        /// Pairs a Text with a Type that marks it as either Title or Value. Nothing else in this
        /// class refers to it.
        /// </summary>
        public class ErgChapter
        {
            public enum ErgChapterType { Title, Value}
            public ErgChapterType Type { get; set; }
            public string? Text { get; set; }
        }
    }
}
