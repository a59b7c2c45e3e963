namespace SpriteEditor;

/// <summary>
/// 32-bit colours as ints (0xAARRGGBB, as a 32bpp ARGB bitmap holds them), one per pixel,
/// row-major without padding.
/// </summary>
internal class PrimitiveBitmapInt32 : IPrimitiveBitmapInt32
{
    private readonly int width, height;

    public Size Size => new(width, height);
    public int Width => width;
    public int Height => height;

    public int[] Pixels { get; }

    public PrimitiveBitmapInt32(Size size) : this(size, new int[size.Width * size.Height])
    {
    }

    /// <summary>
    /// Wraps the array as it is; it must hold Width*Height entries.
    /// </summary>
    public PrimitiveBitmapInt32(Size size, int[] pixels)
    {
        width = size.Width;
        height = size.Height;
        Pixels = pixels;
    }

    public PrimitiveBitmapInt32 Clone() => new(Size, (int[])Pixels.Clone());

    /// <summary>
    /// The part of rect outside the bitmap is left transparent (0) in the clone.
    /// </summary>
    public PrimitiveBitmapInt32 Clone(Rectangle rect)
    {
        var result = new PrimitiveBitmapInt32(rect.Size);
        result.Copy(Point.Empty, this, rect);
        return result;
    }

    /// <summary>
    /// Copies srcRect of src so its top-left lands on distPt. Parts outside either bitmap are
    /// skipped.
    /// </summary>
    public void Copy(Point distPt, IPrimitiveBitmapInt32 src, Rectangle srcRect)
    {
        var rect = PrimitiveBitmap8.ClipCopy(ref distPt, src.Size, srcRect, Size);
        var srcPixels = src.Pixels;
        for (int y = 0; y < rect.Height; y++)
            Array.Copy(srcPixels, (rect.Y + y) * src.Width + rect.X, Pixels, (distPt.Y + y) * width + distPt.X, rect.Width);
    }

    /// <summary>
    /// The mask has the size of src; the src pixels whose mask is nonzero are copied with the top-left
    /// of src on distPt.
    /// </summary>
    public void CopyWithMask(Point distPt, IPrimitiveBitmapInt32 src, IPrimitiveBitmap8 mask)
    {
        var rect = PrimitiveBitmap8.ClipCopy(ref distPt, src.Size, new Rectangle(Point.Empty, src.Size), Size);
        var srcPixels = src.Pixels;
        var maskPixels = mask.Pixels;
        for (int y = 0; y < rect.Height; y++)
        {
            for (int x = 0; x < rect.Width; x++)
            {
                int s = (rect.Y + y) * src.Width + rect.X + x;
                if (maskPixels[s] != 0)
                    Pixels[(distPt.Y + y) * width + distPt.X + x] = srcPixels[s];
            }
        }
    }

    public int GetPixel(Point pt) => Pixels[pt.Y * width + pt.X];

    public void SetPixel(int color, Point pt)
    {
        Pixels[pt.Y * width + pt.X] = color;
    }

    /// <summary>
    /// Inverts the colour (not the alpha) of each pixel that the mask covers: the nonzero pixels of
    /// srcRect in the mask, placed with the top-left of srcRect on distPt.
    /// </summary>
    public void InvertMask(PrimitiveBitmap8 mask, Point distPt, Rectangle srcRect)
    {
        var rect = PrimitiveBitmap8.ClipCopy(ref distPt, mask.Size, srcRect, Size);
        for (int y = 0; y < rect.Height; y++)
        {
            for (int x = 0; x < rect.Width; x++)
            {
                if (mask.Pixels[(rect.Y + y) * mask.Width + rect.X + x] != 0)
                    Pixels[(distPt.Y + y) * width + distPt.X + x] ^= 0x00FFFFFF;
            }
        }
    }

    /// <summary>
    /// The bucket-fill area at distPt: every pixel 4-connected to it with the same colour. Returns
    /// a mask of this size (1 inside the area, 0 elsewhere) and the area's bounds; a point outside
    /// the bitmap gives an empty mask and rectangle.
    /// </summary>
    public (PrimitiveBitmap8, Rectangle) GenerateBucketMask(Point distPt)
    {
        var mask = new PrimitiveBitmap8(Size);
        if (!new Rectangle(Point.Empty, Size).Contains(distPt))
            return (mask, Rectangle.Empty);

        // The scan runs over a copy whose filled runs are overwritten with a colour other than the
        // target, so this bitmap stays unchanged and no run is found twice.
        var work = Clone();
        int targetColor = GetPixel(distPt);
        int fillColor = targetColor == 0 ? 1 : 0;

        var startBL = BucketDrawer32.CreateStart(distPt.X, distPt.Y);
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
