/*
 * Is one row of ZkusTlakModel.Items: Un, Text and KlasKod, four Tlak pressure strings and
 * Hmotnost, plus a OneSentence text paired with a ShowOneSentence flag that is false by default.
 */
namespace RuntimeTemplater.Dtos
{
    public class ZkusTlakDto
    {
        public string? Un { get; set; }

        public string? Text { get; set; }

        public string? KlasKod { get; set; }

        public string? OneSentence { get; set; }

        public string? TlakSmpa { get; set; }

        public string? TlakSbar { get; set; }

        public string? TlakBmpa { get; set; }

        public string? TlakBbar { get; set; }

        public string? Hmotnost { get; set; }

        public bool ShowOneSentence { get; set; }
    }
}
