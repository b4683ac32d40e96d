/*
 * Composes a vehicle picture by decoding a base image and drawing onto it each drawable of the
 * vehicle definition that CanBeDrawn for the given matter, in ascending Order. Image layers are
 * PNG files from a folder, drawn at the origin. Orange boxes are drawn either plain or split into
 * a danger-code half and a UN-number half. Sign collections are sign files decoded and then laid
 * out by SkiaDrawingUtils inside a placement rectangle, with sizes between 10 and 35. The caller
 * owns the returned bitmap; null means the base image could not be decoded.
 */
using System.Collections.Generic;
using System.Linq;
using Data.Models;
using Logic.Helpers;
using Logic.Helpers.Drawing;
using Logic.HelperModels.Drawing;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using System.IO;

namespace Logic.Features.Drawing;

public class SkiaVehicleMarksDrawer : IVehicleMarksDrawer
{
    private readonly ILogger<SkiaVehicleMarksDrawer> _logger;

    /// <summary>
    /// Paint used for image layers, with antialiasing and high filter quality.
    /// </summary>
    private readonly SKPaint _bitmapPaint = new()
    {
        IsAntialias = true,
        FilterQuality = SKFilterQuality.High
    };

    private readonly SKPaint _orangePaint = new()
    {
        Color = new SKColor(255, 128, 0),
        Style = SKPaintStyle.Fill
    };

    private readonly SKPaint _blackStrokePaint = new()
    {
        Color = new SKColor(0, 0, 0),
        Style = SKPaintStyle.Stroke,
        StrokeWidth = 2
    };

    /// <summary>
    /// Center alignment makes the x passed to DrawText the horizontal middle of the text, which the
    /// box drawing relies on.
    /// </summary>
    private readonly SKPaint _textPaint = new()
    {
        IsAntialias = true,
        Color = new SKColor(0, 0, 0),
        Style = SKPaintStyle.Fill,
        TextSize = 12.0f,
        TextAlign = SKTextAlign.Center,
    };

    private readonly SKFont _font = new SKFont(SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold), 12);

    /// <summary>
    /// These size bounds are passed to the sign layout helper for every sign collection.
    /// </summary>
    private const float _minSignSize = 10;
    private const float _maxSignSize = 35;

    public SkiaVehicleMarksDrawer()
    {
        _logger = DI.GetLogger<SkiaVehicleMarksDrawer>();
    }


    public SKBitmap DrawVehicle(string baseImagePath, VehicleDefinition vehicle, string danger, Zenrenex matter, List<string> signImages, string imagesFolderPath)
    {
        var baseImage = SKBitmap.Decode(baseImagePath);
        if (baseImage == null)
        {
            return null;
        }

        using var canvas = new SKCanvas(baseImage);


        // Lower Order values are drawn first, so later drawables paint over earlier ones.
        foreach (var drawable in vehicle.GetDrawables().OrderBy(a => a.Order))
        {
            if (!drawable.CanBeDrawn(matter))
            {
                continue;
            }

            switch (drawable)
            {
                case ImageLayer IL:
                    DrawImageLayer(canvas, IL.ImageName, imagesFolderPath);
                    break;
                case OrangeBox OB:
                {
                    // An empty box gets the orange fill and black border with no text.
                    if (OB.IsEmpty)
                    {
                        DrawOrangeBox(canvas, OB.Placement);
                    }
                    else
                    {
                        // Non-empty boxes need danger and matter.Un. Matter is also read by
                        // CanBeDrawn above for every drawable.
                        DrawOrangeBox(canvas, OB.Placement, danger, matter.Un);
                    }
                    break;
                }
                case SignCollection signCollection:
                    DrawSings(canvas, signCollection.Placement, signImages);
                    break;
                // Any other drawable type is ignored.
                default:
                    break;
            }
        }

        return baseImage;
    }

    private void DrawOrangeBox(SKCanvas canvas, SKRect placement)
    {
        canvas.DrawRect(placement, _orangePaint);
        canvas.DrawRect(placement, _blackStrokePaint);
    }

    private void DrawOrangeBox(SKCanvas canvas, SKRect placement, string dangerCode, string un)
    {
        var width = placement.Width;
        // The placement is split into two equal halves stacked vertically. For example, a 60x40
        // placement gives two 60x20 rectangles at Top and Top+20.
        var height = placement.Height / 2;

        SKRect dangerCodeRect = SKRect.Create(placement.Left, placement.Top, width, height);
        SKRect unRect = SKRect.Create(placement.Left, placement.Top + height, width, height);

        canvas.DrawRect(dangerCodeRect, _orangePaint);
        // The border is drawn after the fill, so the 2-pixel stroke stays visible on top of the
        // orange.
        canvas.DrawRect(placement.Left, placement.Top, width, height, _blackStrokePaint);

        var dangerCodeBounds = new SKRect();
        _textPaint.MeasureText(dangerCode, ref dangerCodeBounds);
        // The baseline is placed at the vertical middle plus half the measured text height, which
        // centres the glyphs vertically in the half-box.
        canvas.DrawText(dangerCode, dangerCodeRect.MidX, dangerCodeRect.MidY + dangerCodeBounds.Height / 2f, _font, _textPaint);

        canvas.DrawRect(unRect, _orangePaint);
        canvas.DrawRect(placement.Left, placement.Top + height, width, height, _blackStrokePaint);

        var unBounds = new SKRect();
        _textPaint.MeasureText(un, ref unBounds);
        canvas.DrawText(un, unRect.MidX, unRect.MidY + unBounds.Height / 2f, _font, _textPaint);
    }

    private void DrawImageLayer(SKCanvas canvas, string imageName, string imagesFolderPath)
    {
        // The name gets ".png" appended. The layer is drawn at 0,0 without scaling, so it must
        // line up with the base image pixel for pixel.
        var imagePath = Path.Combine(imagesFolderPath, imageName + ".png");
        var image = SKBitmap.Decode(imagePath);
        if (image == null)
        {
            _logger.LogError("Failed to decode bitmap, path: {Path}", imagePath);
            return;
        }
        canvas.DrawBitmap(image, 0, 0, _bitmapPaint);
    }


    private void DrawSings(SKCanvas canvas, SKRect placement, List<string> signs)
    {
        // Nothing is drawn when there are no signs.
        if (signs.Count == 0)
        {
            return;
        }

        var bitmaps = new List<SKBitmap>();
        foreach (var sign in signs)
        {
            // Each entry is a file path. Files that fail to decode are logged and left out, so the
            // layout only receives the decoded bitmaps.
            var bitmap = SKBitmap.Decode(sign);
            if (bitmap == null)
            {
                _logger.LogError("Failed to decode bitmap, path: {Path}", sign);
                continue;
            }

            bitmaps.Add(bitmap);

        }

        SkiaDrawingUtils.DrawUniformBitmaps(canvas, placement, bitmaps, _minSignSize, _maxSignSize);
    }
}
