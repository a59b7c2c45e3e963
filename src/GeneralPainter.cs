using System.Drawing.Drawing2D;

namespace SpriteEditor;

/// <summary>
/// Small drawings shared by the owner-drawn controls: check marks and colour samples.
/// </summary>
internal static class GeneralPainter {
    /// <summary>
    /// A check mark filling rect, drawn antialiased with a stroke that grows with its size.
    /// </summary>
    public static void Check(Graphics g, RectangleF rect, Color color) {
        var points = new[] {
            new PointF(rect.X + rect.Width * 0.15f, rect.Y + rect.Height * 0.5f),
            new PointF(rect.X + rect.Width * 0.4f, rect.Y + rect.Height * 0.75f),
            new PointF(rect.X + rect.Width * 0.85f, rect.Y + rect.Height * 0.25f),
        };
        var smoothing = g.SmoothingMode;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        using (var pen = new Pen(color, Math.Max(1.5f, Math.Min(rect.Width, rect.Height) / 8f))) {
            pen.StartCap = LineCap.Round;
            pen.EndCap = LineCap.Round;
            pen.LineJoin = LineJoin.Round;
            g.DrawLines(pen, points);
        }
        g.SmoothingMode = smoothing;
    }

    /// <summary>
    /// A check mark in a square centred in rect, its side 60% of rect's shorter side.
    /// </summary>
    public static void InnerCheck(Graphics g, Rectangle rect, Color color) {
        float side = Math.Min(rect.Width, rect.Height) * 0.6f;
        Check(g, new RectangleF(rect.X + (rect.Width - side) / 2, rect.Y + (rect.Height - side) / 2, side, side), color);
    }

    /// <summary>
    /// A colour swatch: a checkerboard of the pattern's two colours, with tiles half the shorter
    /// side, shows through the colour's transparency (no pattern, nothing behind it). When
    /// rgbVisible is false the colour is left out and only the checkerboard shows, as for a fully
    /// transparent colour.
    /// </summary>
    public static void ColorSample(Graphics g, RectangleF rect, SqStyleDuoColor? pattern, BrabeniaColor color, bool rgbVisible) {
        if (pattern is SqStyleDuoColor duo) {
            float tile = Math.Max(1, Math.Min(rect.Width, rect.Height) / 2);
            var clip = g.Clip;
            g.SetClip(rect, CombineMode.Intersect);
            using (var brushA = new SolidBrush(duo.A.ToColor()))
            using (var brushB = new SolidBrush(duo.B.ToColor())) {
                int column = 0;
                for (float x = rect.X; x < rect.Right; x += tile, column++) {
                    int row = 0;
                    for (float y = rect.Y; y < rect.Bottom; y += tile, row++) {
                        g.FillRectangle((column + row) % 2 == 0 ? brushA : brushB, x, y, tile, tile);
                    }
                }
            }
            g.Clip = clip;
        }
        if (rgbVisible) {
            using (var brush = new SolidBrush(color.ToColor())) {
                g.FillRectangle(brush, rect);
            }
        }
    }
}
