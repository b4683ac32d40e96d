// Stand-in for the SKBitmap to WriteableBitmap conversion of the SkiaSharp.Views.WPF package: only the members this project calls.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SkiaSharp.Views.WPF;

public static class WPFExtensions
{
    /// <summary>
    /// Copies the pixels, converted to premultiplied BGRA, into a new 96 dpi WriteableBitmap.
    /// </summary>
    public static WriteableBitmap ToWriteableBitmap(this SKBitmap skiaBitmap)
    {
        var info = new SKImageInfo(skiaBitmap.Width, skiaBitmap.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
        var pixels = new byte[info.BytesSize];

        using (var source = skiaBitmap.PeekPixels())
        {
            unsafe
            {
                fixed (byte* buffer = pixels)
                {
                    if (!source.ReadPixels(info, (IntPtr)buffer, info.RowBytes, 0, 0))
                        throw new InvalidOperationException("The bitmap pixels could not be converted to BGRA.");
                }
            }
        }

        var bitmap = new WriteableBitmap(info.Width, info.Height, 96, 96, PixelFormats.Pbgra32, null);
        bitmap.WritePixels(new Int32Rect(0, 0, info.Width, info.Height), pixels, info.RowBytes, 0);
        return bitmap;
    }
}
