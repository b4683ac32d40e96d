/*
 * A plain code and title pair used as an Entry's category.
 */
namespace Logic.HelperModels
{
    public class EntryCategory
    {
        public string Code { get; set; }
        public string Title { get; set; }
    }
}
