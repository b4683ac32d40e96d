/*
 * Builds one image by placing bitmaps from top to bottom, left-aligned on a white background.
 * Canvas width is the widest bitmap and height is the sum of all heights. Null entries count as
 * zero size and are skipped with a logged error. The sequence is enumerated more than once, so it
 * must yield the same items each time.
 */
using System.Collections.Generic;
using System.Linq;
using Logic.Helpers;
using Microsoft.Extensions.Logging;
using SkiaSharp;

namespace Logic.Features.Drawing;

public class SkiaImageCombiner : IImageCombiner
{
    private readonly ILogger<SkiaImageCombiner> _logger;

    public SkiaImageCombiner()
    {
        _logger = DI.GetLogger<SkiaImageCombiner>();
    }

    public SKImage StackVertically(IEnumerable<SKBitmap> bitmaps)
    {
        var width = bitmaps.Max(a => a?.Width ?? 0);
        var height = bitmaps.Sum(a => a?.Height ?? 0);

        using var surface = SKSurface.Create(new SKImageInfo(width, height));
        surface.Canvas.Clear(SKColors.White);

        // Running y offset. For example, heights 100 and 50 place the second bitmap at y 100 on a
        // canvas 150 pixels tall.
        var currentHeight = 0;
        foreach (var bitmap in bitmaps)
        {
            if (bitmap == null)
            {
                _logger.LogError("Bitmap is null");
                continue;
            }

            surface.Canvas.DrawBitmap(bitmap, SKRect.Create(0, currentHeight, bitmap.Width, bitmap.Height));
            currentHeight += bitmap.Height;
        }

        // The snapshot is taken before the surface is disposed at method exit.
        return surface.Snapshot();
    }
}
