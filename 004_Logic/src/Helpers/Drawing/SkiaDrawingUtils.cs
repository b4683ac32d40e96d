/*
 * Lays out a list of bitmaps as equal squares inside a rectangle and draws them with one shared
 * paint. Three layouts each report the largest square they allow: a single row, a single column
 * and a near-square grid. The largest size, capped at the maximum, wins, and ties go to the higher
 * priority. The chosen layout then gives one destination rectangle per bitmap, anchored at the
 * container's bottom-left, and the bitmaps are drawn in list order.
 */
using SkiaSharp;

namespace Logic.Helpers.Drawing;

public static class SkiaDrawingUtils
{
    private static readonly SKPaint _bitmapPaint = new()
    {
        IsAntialias = true,
        FilterQuality = SKFilterQuality.High
    };

    private static readonly List<ISignDrawingStrategy> _signDrawingStrategies = new()
    {
        new HorizontalSignDrawingStrategy(),
        new VerticalSignDrawingStrategy(),
        new GridSignDrawingStrategy()
    };

    public static void DrawUniformBitmaps(SKCanvas canvas, SKRect container, List<SKBitmap> bitmaps,
        float minItemSize, float maxItemSize)
    {
        // Returning here also spares the layouts a division by a zero count.
        if (bitmaps.Count == 0)
        {
            return;
        }

        var strategy = GetOptimalStrategy(container, bitmaps.Count, maxItemSize);
        var destRects = strategy.CalculateSignPlacements(container, bitmaps.Count, minItemSize, maxItemSize);

        for (var i = 0; i < bitmaps.Count; i++)
        {
            canvas.DrawBitmap(bitmaps[i], destRects[i], _bitmapPaint);
        }
    }

    private static ISignDrawingStrategy GetOptimalStrategy(SKRect container, int bitmapCount, float maxItemSize)
    {
        // Capping at maxItemSize makes every layout that reaches the cap tie, so priority decides:
        // row (2), then grid (1), then column (0). Example: 3 bitmaps in 300x100 with a cap of 80
        // give row min(100,100)=100 capped to 80, grid 2x2 min(150,50)=50 and column
        // min(300,33.3)=33.3, so the row wins.
        return _signDrawingStrategies
            .OrderByDescending(x => Math.Clamp(x.CalculateMaxSignSize(container, bitmapCount), 0, maxItemSize))
            .ThenByDescending(x => x.Priority)
            .First();
    }

    private class HorizontalSignDrawingStrategy : ISignDrawingStrategy
    {
        public int Priority => 2;

        public float CalculateMaxSignSize(SKRect container, int singsCount)
        {
            // The row shares the width evenly and is limited by the full height.
            var widthConstrainedSize = container.Width / singsCount;
            var heightConstrainedSize = container.Height;
            return new[] { widthConstrainedSize, heightConstrainedSize }.Min();
        }

        public SKRect[] CalculateSignPlacements(SKRect container, int singsCount, float minSignSize,
            float maxSignSize)
        {
            var placements = new SKRect[singsCount];
            // A minimum above the computed size makes the squares larger than the layout fits.
            var signSize = Math.Clamp(CalculateMaxSignSize(container, singsCount), minSignSize, maxSignSize);

            for (var i = 0; i < singsCount; i++)
            {
                // Squares run left to right with their bottom edges on the container's bottom, and
                // any unused width stays at the right.
                placements[i] = SKRect.Create(
                    container.Left + i * signSize,
                    container.Bottom - signSize,
                    signSize,
                    signSize
                );
            }

            return placements;
        }
    }

    private class GridSignDrawingStrategy : ISignDrawingStrategy
    {
        public int Priority => 1;

        public float CalculateMaxSignSize(SKRect container, int singsCount)
        {
            var (rows, cols) = GetGridSize(singsCount);
            var widthConstrainedSize = container.Width / cols;
            var heightConstrainedSize = container.Height / rows;
            return new[] { widthConstrainedSize, heightConstrainedSize }.Min();
        }

        public SKRect[] CalculateSignPlacements(SKRect container, int signsCount, float minSignSize,
            float maxSignSize)
        {
            var placements = new SKRect[signsCount];
            var gridSize = GetGridSize(signsCount);
            var signSize = Math.Clamp(CalculateMaxSignSize(container, signsCount), minSignSize, maxSignSize);

            // Row numbers count up from the bottom, so filling starts in the highest row and moves
            // down after each full row of cols signs; a partly filled last row sits at the
            // bottom-left.
            var row = gridSize.rows - 1;
            var col = 0;

            for (var i = 0; i < signsCount; i++)
            {
                if (i != 0 && i % gridSize.cols == 0)
                {
                    col = 0;
                    row--;
                }

                var left = container.Left + col * signSize;
                // SKRect.Create takes the top edge, so this value is the square's top, and row 0
                // touches the container's bottom.
                var bottom = container.Bottom - (row + 1) * signSize;

                placements[i] = SKRect.Create(
                    left,
                    bottom,
                    signSize,
                    signSize
                );

                col++;
            }

            return placements;
        }

        private (int rows, int cols) GetGridSize(int signsCount)
        {
            // Rounding the square root half away from zero, then adding a row when size*size is
            // short, always gives at least signsCount cells: 2 gives 2 rows by 1 column, 3 gives 2
            // by 2, 5 gives 3 by 2 and 7 gives 3 by 3.
            var size = (int)Math.Round(Math.Sqrt(signsCount), 0, MidpointRounding.AwayFromZero);
            if (size * size < signsCount)
            {
                return (size + 1, size);
            }

            return (size, size);
        }
    }

    private class VerticalSignDrawingStrategy : ISignDrawingStrategy
    {
        public int Priority => 0;

        public float CalculateMaxSignSize(SKRect container, int singsCount)
        {
            var widthConstrainedSize = container.Width;
            // The column shares the height evenly and is limited by the full width.
            var heightConstrainedSize = container.Height / singsCount;
            return new[] { widthConstrainedSize, heightConstrainedSize }.Min();
        }

        public SKRect[] CalculateSignPlacements(SKRect container, int singsCount, float minSignSize,
            float maxSignSize)
        {
            var placements = new SKRect[singsCount];
            var signSize = Math.Clamp(CalculateMaxSignSize(container, singsCount), minSignSize, maxSignSize);

            for (var i = 0; i < singsCount; i++)
            {
                // Squares stack upward from the container's bottom-left, so the first bitmap is
                // lowest.
                placements[i] = SKRect.Create(
                    container.Left,
                    container.Bottom - signSize - i * signSize,
                    signSize,
                    signSize
                );
            }

            return placements;
        }
    }

    private interface ISignDrawingStrategy
    {
        float CalculateMaxSignSize(SKRect container, int singsCount);
        SKRect[] CalculateSignPlacements(SKRect container, int singsCount, float minSignSize, float maxSignSize);
        /// <summary>
        /// The higher value wins a tie between layouts with equal capped sizes.
        /// </summary>
        int Priority { get; }
    }
}
