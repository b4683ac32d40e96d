/*
 * Joins several bitmaps into one image, stacked top to bottom.
 */
using SkiaSharp;

namespace Logic.Features.Drawing
{
	public interface IImageCombiner
	{
		SKImage StackVertically(IEnumerable<SKBitmap> bitmaps);
	}
}
