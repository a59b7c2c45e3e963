using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpriteEditor;

/// <summary>
/// Small drawings shared by several controls: check marks and colour samples.
/// </summary>
internal static class GeneralPainter
{
    /// <summary>
    /// Side of one square of the transparency pattern behind colour samples.
    /// </summary>
    private const int PATTERN_CELL = 4;

    /// <summary>
    /// A check mark inside a box, kept a quarter of the box away from each side.
    /// </summary>
    public static void InnerCheck(Graphics g, Rectangle rect, Color color)
    {
        var inner = new RectangleF(
            rect.X + rect.Width / 4f,
            rect.Y + rect.Height / 4f,
            rect.Width / 2f,
            rect.Height / 2f);
        Check(g, inner, color);
    }

    /// <summary>
    /// A check mark filling rect: a short stroke down to the lower third, then a long one up to the
    /// top right.
    /// </summary>
    public static void Check(Graphics g, RectangleF rect, Color color)
    {
        var smoothing = g.SmoothingMode;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float width = Math.Max(1.5f, Math.Min(rect.Width, rect.Height) / 6f);
        using (var pen = new Pen(color, width))
        {
            pen.StartCap = LineCap.Round;
            pen.EndCap = LineCap.Round;
            pen.LineJoin = LineJoin.Round;
            g.DrawLines(pen, new[]
            {
                new PointF(rect.X, rect.Y + rect.Height * 0.55f),
                new PointF(rect.X + rect.Width * 0.38f, rect.Y + rect.Height * 0.9f),
                new PointF(rect.Right, rect.Y + rect.Height * 0.1f),
            });
        }
        g.SmoothingMode = smoothing;
    }

    public static void ColorSample(Graphics g, Rectangle rect, SqStyleDuoColor? pattern, BrabeniaColor color, bool rgbVisible)
    {
        ColorSample(g, (RectangleF)rect, pattern, color, rgbVisible);
    }

    /// <summary>
    /// Paints the two-colour transparency pattern, then the colour over it with its own alpha. When
    /// rgbVisible is false (the transparent palette entry) only the pattern is shown. A missing
    /// pattern paints as the default pair, which is fully transparent.
    /// </summary>
    public static void ColorSample(Graphics g, RectangleF rect, SqStyleDuoColor? pattern, BrabeniaColor color, bool rgbVisible)
    {
        var clip = g.Clip;
        g.SetClip(rect, CombineMode.Intersect);
        var (colorA, colorB) = pattern.GetValueOrDefault();
        using (var brushA = new SolidBrush(colorA.ToColor()))
        using (var brushB = new SolidBrush(colorB.ToColor()))
        {
            int columns = (int)Math.Ceiling(rect.Width / PATTERN_CELL);
            int rows = (int)Math.Ceiling(rect.Height / PATTERN_CELL);
            for (int y = 0; y < rows; y++)
            {
                for (int x = 0; x < columns; x++)
                {
                    g.FillRectangle((x + y) % 2 == 0 ? brushA : brushB,
                        rect.X + x * PATTERN_CELL, rect.Y + y * PATTERN_CELL, PATTERN_CELL, PATTERN_CELL);
                }
            }
        }
        if (rgbVisible)
        {
            using (var brush = new SolidBrush(color.ToColor()))
            {
                g.FillRectangle(brush, rect);
            }
        }
        g.Clip = clip;
        clip.Dispose();
    }
}
