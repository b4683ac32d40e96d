using System.Drawing;
using System.Windows.Media.Imaging;
using DevExpress.XtraPrinting.Drawing;
using SkiaSharp;

namespace Pellato.Wpf.UiHelpers;

/// <summary>
/// Static helper class for working with SK and DX images
/// </summary>
public static class ImageUtils
{
    /// <summary>
    /// Converts an SKImage to an DevExpress ImageSource
    /// </summary>
    public static ImageSource ConvertSKImageToDxImageSource(SKImage skImage)
    {
        // Goes through PNG at quality 100, so the image reaches the DevExpress source without
        // loss.
        var bitmap = new Bitmap(skImage.Encode(SKEncodedImageFormat.Png, 100).AsStream());
        return new ImageSource(bitmap);
    }

    /// <summary>
    /// Converts an SKImage to an BitmapSource
    /// </summary>
    public static BitmapSource ConvertSKImageToBitmapSource(SKImage skImage)
    {
        // Convert SKImage to PNG format (or any other supported format)
        using (var stream = skImage.Encode(SKEncodedImageFormat.Png, 100).AsStream())
        {
            // Create a BitmapImage from the PNG stream
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = stream;
            // OnLoad reads the whole stream during EndInit, so the stream can be disposed when the
            // using block ends.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.EndInit();
            // A frozen bitmap can be used from threads other than the one that created it.
            bitmapImage.Freeze(); // Freeze for performance optimization

            return bitmapImage;
        }
    }
}
