/*
 * Converts a System.Drawing bitmap to a WPF BitmapFrame by way of an in-memory PNG; other values
 * pass through unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Media.Imaging;

namespace Pellato.Wpf.Converters;

public class BitmapToBitmapFrameConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Bitmap bit)
        {
            return value;
        }

        using MemoryStream memory = new MemoryStream();
        bit.Save(memory, ImageFormat.Png);
        // Rewinds so decoding starts at the first PNG byte.
        memory.Position = 0;

        // OnLoad decodes at once, before the using disposes the stream.
        return BitmapFrame.Create(memory, BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.OnLoad);
    }
}
