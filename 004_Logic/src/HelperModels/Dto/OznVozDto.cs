using SkiaSharp;

namespace Logic.HelperModels.Dto;

/// <summary>
/// Třída reprezentující DTO (data transfer object) pro označení vozidla s vygenerovanými bitmapami
/// </summary>
public class OznVozDto
{
    /// <summary>
    /// Text k vygenerovaným bitmapám
    /// </summary>
    public string? Text { get; set; }

    /// <summary>
    /// List bitmap pro tisk
    /// </summary>
    public List<SKBitmap> Bitmaps { get; set; } = new();
}
