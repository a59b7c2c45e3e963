namespace SpriteEditor;

/// <summary>
/// 8-bit palette indices, one byte per pixel, row-major without padding, with the drawing
/// operations the editor does on the CPU. Drawing outside the bitmap is clipped.
/// </summary>
internal class PrimitiveBitmap8 : IPrimitiveBitmap8
{
    private readonly int width, height;

    public Size Size => new(width, height);
    public int Width => width;
    public int Height => height;

    public byte[] Pixels { get; }

    public PrimitiveBitmap8(Size size) : this(size, new byte[size.Width * size.Height])
    {
    }

    /// <summary>
    /// Wraps the array as it is; it must hold Width*Height bytes.
    /// </summary>
    public PrimitiveBitmap8(Size size, byte[] pixels)
    {
        width = size.Width;
        height = size.Height;
        Pixels = pixels;
    }

    /// <summary>
    /// Clips a copy of srcRect (inside a source of srcSize) whose top-left goes to distPt inside a
    /// destination of distSize. Returns the part of srcRect that is copied and moves distPt to
    /// where that part lands.
    /// </summary>
    internal static Rectangle ClipCopy(ref Point distPt, Size srcSize, Rectangle srcRect, Size distSize)
    {
        var rect = Rectangle.Intersect(srcRect, new Rectangle(Point.Empty, srcSize));
        var dist = new Rectangle(distPt.X + rect.X - srcRect.X, distPt.Y + rect.Y - srcRect.Y, rect.Width, rect.Height);
        var clipped = Rectangle.Intersect(dist, new Rectangle(Point.Empty, distSize));
        if (clipped.Width <= 0 || clipped.Height <= 0)
            return Rectangle.Empty;
        distPt = clipped.Location;
        return new Rectangle(rect.X + clipped.X - dist.X, rect.Y + clipped.Y - dist.Y, clipped.Width, clipped.Height);
    }

    public PrimitiveBitmap8 Clone() => new(Size, (byte[])Pixels.Clone());

    /// <summary>
    /// The part of rect outside the bitmap is left 0 in the clone.
    /// </summary>
    public PrimitiveBitmap8 Clone(Rectangle rect)
    {
        var result = new PrimitiveBitmap8(rect.Size);
        result.Copy(Point.Empty, this, rect);
        return result;
    }

    public void Fill(byte color)
    {
        for (int i = 0; i < Pixels.Length; i++)
            Pixels[i] = color;
    }

    public void Copy(Point distPt, IPrimitiveBitmap8 src, Rectangle srcRect)
    {
        var rect = ClipCopy(ref distPt, src.Size, srcRect, Size);
        for (int y = 0; y < rect.Height; y++)
            Array.Copy(src.Pixels, (rect.Y + y) * src.Width + rect.X, Pixels, (distPt.Y + y) * width + distPt.X, rect.Width);
    }

    /// <summary>
    /// The mask has the size of src; the src pixels whose mask is nonzero are copied with the top-left
    /// of src on distPt.
    /// </summary>
    public void CopyWithMask(Point distPt, IPrimitiveBitmap8 src, IPrimitiveBitmap8 mask)
    {
        var rect = ClipCopy(ref distPt, src.Size, new Rectangle(Point.Empty, src.Size), Size);
        for (int y = 0; y < rect.Height; y++)
        {
            for (int x = 0; x < rect.Width; x++)
            {
                int s = (rect.Y + y) * src.Width + rect.X + x;
                if (mask.Pixels[s] != 0)
                    Pixels[(distPt.Y + y) * width + distPt.X + x] = src.Pixels[s];
            }
        }
    }

    /// <summary>
    /// Draws src scaled by scale and then rotated by angle (radians, clockwise on screen) with its
    /// centre on distAxis. Each destination pixel takes the source pixel under its centre, so the
    /// result has no gaps; the transparent index 0 is not copied.
    /// </summary>
    public void CopyTransform(PointF distAxis, IPrimitiveBitmap8 src, PointF scale, float angle)
    {
        if (scale.X == 0 || scale.Y == 0) return;
        float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
        float halfW = src.Width * Math.Abs(scale.X) / 2f, halfH = src.Height * Math.Abs(scale.Y) / 2f;
        // The rotated source fits in a circle through its corners; only pixels inside that box are
        // tested.
        float reach = (float)Math.Sqrt(halfW * halfW + halfH * halfH);
        int left = Math.Max(0, (int)Math.Floor(distAxis.X - reach));
        int top = Math.Max(0, (int)Math.Floor(distAxis.Y - reach));
        int right = Math.Min(width, (int)Math.Ceiling(distAxis.X + reach));
        int bottom = Math.Min(height, (int)Math.Ceiling(distAxis.Y + reach));
        for (int y = top; y < bottom; y++)
        {
            for (int x = left; x < right; x++)
            {
                float dx = x + 0.5f - distAxis.X, dy = y + 0.5f - distAxis.Y;
                // Undo the rotation, then the scale, then move to source pixels from its centre.
                float sx = (dx * cos + dy * sin) / scale.X + src.Width / 2f;
                float sy = (-dx * sin + dy * cos) / scale.Y + src.Height / 2f;
                int ix = (int)Math.Floor(sx), iy = (int)Math.Floor(sy);
                if (ix < 0 || iy < 0 || ix >= src.Width || iy >= src.Height) continue;
                byte color = src.Pixels[iy * src.Width + ix];
                if (color != 0)
                    Pixels[y * width + x] = color;
            }
        }
    }

    public bool IsInside(Point pt) => pt.X >= 0 && pt.Y >= 0 && pt.X < width && pt.Y < height;

    public byte GetPixel(Point pt) => Pixels[pt.Y * width + pt.X];

    public void SetPixel(byte color, Point pt)
    {
        Pixels[pt.Y * width + pt.X] = color;
    }

    private void setPixelClipped(byte color, int x, int y)
    {
        if (x >= 0 && y >= 0 && x < width && y < height)
            Pixels[y * width + x] = color;
    }

    /// <summary>
    /// A one-pixel line including both ends (Bresenham).
    /// </summary>
    public void DrawLine(byte color, Point start, Point end)
    {
        eachLinePoint(start, end, (x, y) => setPixelClipped(color, x, y));
    }

    /// <summary>
    /// Widths above 1 stamp a filled circle of that diameter at every point of the line, which
    /// also rounds the ends.
    /// </summary>
    public void DrawLine(byte color, Point start, Point end, int lineWidth)
    {
        if (lineWidth <= 1)
        {
            DrawLine(color, start, end);
            return;
        }
        eachLinePoint(start, end, (x, y) => FillCircle(color, new Point(x, y), lineWidth));
    }

    private static void eachLinePoint(Point start, Point end, Action<int, int> plot)
    {
        int x = start.X, y = start.Y;
        int dx = Math.Abs(end.X - x), dy = -Math.Abs(end.Y - y);
        int sx = x < end.X ? 1 : -1, sy = y < end.Y ? 1 : -1;
        int err = dx + dy;
        while (true)
        {
            plot(x, y);
            if (x == end.X && y == end.Y) break;
            int e2 = 2 * err;
            if (e2 >= dy) { err += dy; x += sx; }
            if (e2 <= dx) { err += dx; y += sy; }
        }
    }

    /// <summary>
    /// The frame lies inside rect; a width of half the rectangle or more fills it.
    /// </summary>
    public void DrawRectangle(byte color, Rectangle rect, int lineWidth)
    {
        int bandH = Math.Min(lineWidth, (rect.Height + 1) / 2);
        int bandW = Math.Min(lineWidth, (rect.Width + 1) / 2);
        FillRectangle(color, new Rectangle(rect.X, rect.Y, rect.Width, bandH));
        FillRectangle(color, new Rectangle(rect.X, rect.Bottom - bandH, rect.Width, bandH));
        FillRectangle(color, new Rectangle(rect.X, rect.Y, bandW, rect.Height));
        FillRectangle(color, new Rectangle(rect.Right - bandW, rect.Y, bandW, rect.Height));
    }

    public void FillRectangle(byte color, Rectangle rect)
    {
        rect.Intersect(new Rectangle(Point.Empty, Size));
        for (int y = rect.Top; y < rect.Bottom; y++)
            for (int x = rect.Left; x < rect.Right; x++)
                Pixels[y * width + x] = color;
    }

    /// <summary>
    /// A filled circle of the given diameter centred on the pixel axis; an even diameter has its
    /// centre at the top-left of the four middle pixels' meeting point.
    /// </summary>
    public void FillCircle(byte color, Point axis, int diameter)
    {
        if (diameter <= 1)
        {
            setPixelClipped(color, axis.X, axis.Y);
            return;
        }
        FillEllipse(color, new Rectangle(axis.X - diameter / 2, axis.Y - diameter / 2, diameter, diameter));
    }

    /// <summary>
    /// The outline of the ellipse inscribed in rect, lineWidth pixels thick inwards: pixels inside
    /// the ellipse of rect and not inside the ellipse of rect shrunk by lineWidth on every side.
    /// </summary>
    public void DrawEllipse(byte color, Rectangle rect, int lineWidth)
    {
        var inner = Rectangle.Inflate(rect, -lineWidth, -lineWidth);
        forEachInEllipse(rect, (x, y) =>
        {
            if (inner.Width <= 0 || inner.Height <= 0 || !inEllipse(inner, x, y))
                Pixels[y * width + x] = color;
        });
    }

    public void FillEllipse(byte color, Rectangle rect)
    {
        forEachInEllipse(rect, (x, y) => Pixels[y * width + x] = color);
    }

    /// <summary>
    /// A pixel belongs to the ellipse inscribed in rect when its centre lies inside it.
    /// </summary>
    private static bool inEllipse(Rectangle rect, int x, int y)
    {
        float px = (x + 0.5f - rect.X) / rect.Width * 2f - 1f;
        float py = (y + 0.5f - rect.Y) / rect.Height * 2f - 1f;
        return px * px + py * py <= 1f;
    }

    private void forEachInEllipse(Rectangle rect, Action<int, int> plot)
    {
        if (rect.Width <= 0 || rect.Height <= 0) return;
        var clip = Rectangle.Intersect(rect, new Rectangle(Point.Empty, Size));
        for (int y = clip.Top; y < clip.Bottom; y++)
            for (int x = clip.Left; x < clip.Right; x++)
                if (inEllipse(rect, x, y))
                    plot(x, y);
    }

    /// <summary>
    /// Sets color at each nonzero pixel of srcRect in the mask, with the top-left of srcRect on
    /// distPt.
    /// </summary>
    public void FillMask(byte color, Point distPt, IPrimitiveBitmap8 srcMask, Rectangle srcRect)
    {
        var rect = ClipCopy(ref distPt, srcMask.Size, srcRect, Size);
        for (int y = 0; y < rect.Height; y++)
            for (int x = 0; x < rect.Width; x++)
                if (srcMask.Pixels[(rect.Y + y) * srcMask.Width + rect.X + x] != 0)
                    Pixels[(distPt.Y + y) * width + distPt.X + x] = color;
    }

    /// <summary>
    /// The bucket-fill area at distPt: every pixel 4-connected to it with the same index. Returns
    /// a mask of this size (1 inside the area, 0 elsewhere) and the area's bounds; a point outside
    /// the bitmap gives an empty mask and rectangle.
    /// </summary>
    public (PrimitiveBitmap8, Rectangle) GenerateBucketMask(Point distPt)
    {
        var mask = new PrimitiveBitmap8(Size);
        if (!IsInside(distPt))
            return (mask, Rectangle.Empty);

        // The scan runs over a copy whose filled runs are overwritten with another index, so this
        // bitmap stays unchanged and no run is found twice.
        var work = Clone();
        byte targetColor = GetPixel(distPt);
        byte fillColor = (byte)(targetColor == 0 ? 1 : 0);

        var startBL = BucketDrawer8.CreateStart(distPt.X, distPt.Y);
        var endBL = startBL;
        int minX = distPt.X, maxX = distPt.X, minY = distPt.Y, maxY = distPt.Y;
        for (var bl = startBL; bl != null; bl = bl.NextBL)
        {
            endBL = bl.Scan(work, targetColor, endBL);
            int start = bl.Y * width + bl.LeftX;
            int count = bl.RightX - bl.LeftX + 1;
            for (int i = 0; i < count; i++)
            {
                work.Pixels[start + i] = fillColor;
                mask.Pixels[start + i] = 1;
            }

            minX = Math.Min(minX, bl.LeftX);
            maxX = Math.Max(maxX, bl.RightX);
            minY = Math.Min(minY, bl.Y);
            maxY = Math.Max(maxY, bl.Y);
        }
        return (mask, Rectangle.FromLTRB(minX, minY, maxX + 1, maxY + 1));
    }
}
