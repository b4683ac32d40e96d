/*
 * An entry with category, code, title and handling; ToString yields empty first brackets when
 * Category is null.
 */
namespace Logic.HelperModels
{
    public class Entry
    {
        public EntryCategory Category { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public EntryHandling Handling { get; set; }

        public override string ToString()
        {
            return $"[{Category?.Code}][{Code}][{Handling}]";
        }
    }
}
