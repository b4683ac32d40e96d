/*
 * Turns a SkiaSharp SKBitmap into a WPF WriteableBitmap through the SkiaSharp.Views.WPF extension
 * on every binding update; other values pass through.
 */
using System;
using System.Globalization;
using SkiaSharp;
using SkiaSharp.Views.WPF;

namespace Pellato.Wpf.Converters;

public class SKBitmapToWriteableBitmapConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is SKBitmap skBitmap)
            return skBitmap.ToWriteableBitmap();

        return value;
    }
}
