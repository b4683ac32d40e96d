/*
 * Decodes a base image from disk, writes four lowercased text values at fixed pixel positions in a
 * bold 9-point red font, then re-encodes the result as a JPEG at quality 100 and returns it as
 * Base64. A failed decode, a null or empty encoding, or any exception is logged and becomes a null
 * return, so callers must check for null instead of catching.
 */
using System;
using System.IO;
using Logic.Helpers;
using Logic.HelperModels;
using Microsoft.Extensions.Logging;
using SkiaSharp;

namespace Logic.Features.Drawing;

public class SkiaDistancesDrawer : IDistancesDrawer
{
    private readonly ILogger<SkiaDistancesDrawer> _logger;

    /// <summary>
    /// This font and paint are shared by every call on this instance and are not disposed here.
    /// </summary>
    private readonly SKFont _font = new SKFont(SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold), 9);
    private readonly SKPaint _textPaint = new SKPaint { IsAntialias = true, Color = SKColors.Red };

    public SkiaDistancesDrawer()
    {
        _logger = DI.GetLogger<SkiaDistancesDrawer>();
    }
    public Base64Image GetMainDistancesBase64(string sourcePath, string izolSmallSpills, string izolLargeSpills, string vzdSmallSpills, string vzdLargeSpills)
    {
        try
        {
            // The decoded bitmap is mutable, so the canvas below draws straight into its pixels;
            // the using statement disposes it after encoding.
            using var bitmap = SKBitmap.Decode(sourcePath);
            if (bitmap == null)
            {
                _logger.LogError("Failed to decode bitmap, path: {Path}", sourcePath);
                return null;
            }

            using var canvas = new SKCanvas(bitmap);



            // Coordinates are pixel positions in the source image, and y is the text baseline.
            // This pair sits at the left edge, 12 pixels apart; the second pair sits at x 295.
            canvas.DrawText(izolSmallSpills?.ToLower(), 5, 170, _font, _textPaint);
            canvas.DrawText(izolLargeSpills?.ToLower(), 5, 182, _font, _textPaint);

            canvas.DrawText(vzdSmallSpills?.ToLower(), 295, 235, _font, _textPaint);
            canvas.DrawText(vzdLargeSpills?.ToLower(), 295, 247, _font, _textPaint);

            using var ms = new MemoryStream();
            // Encoding happens after all drawing, so the text is part of the returned image.
            var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 100);
            if (data == null)
            {
                _logger.LogError("Encode returned null");
                return null;
            }

            if (data.IsEmpty)
            {
                _logger.LogError("Encode returned empty data");
                return null;
            }

            // The data is copied into the memory stream only to get a byte array for the Base64
            // conversion.
            data.SaveTo(ms);

            return new Base64Image(Convert.ToBase64String(ms.ToArray()));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Couldn't change the distances image");
            return null;
        }
    }
}
