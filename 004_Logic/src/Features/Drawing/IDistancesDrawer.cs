/*
 * Produces a base64 image from a source image path and four distance strings.
 */
using SkiaSharp;

namespace Logic.Features.Drawing
{
    public interface IDistancesDrawer
    {
        HelperModels.Base64Image GetMainDistancesBase64(string sourcePath, string izolSmallSpills, string izolLargeSpills, string vzdSmallSpills, string vzdLargeSpills);
    }
}
