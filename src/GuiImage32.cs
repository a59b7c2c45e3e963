using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない32bit GUIイメージ。A 32bpp ARGB GDI+ bitmap that the image owns. Only one
/// lock may be open at a time; Unlock ends it.
/// </summary>
internal class GuiImage32 : IGuiImage32, IDisposable
{
    private Bitmap bitmap;
    private bool isDisposed;

    private BitsLockerInt32? intLocker;
    private BitmapData? byteLockData;
    private PrimitiveBitmapByte32? byteLockPixels;
    private GuiImageLockMode byteLockMode;

    public Rectangle Rectangle => new(Point.Empty, bitmap.Size);
    public Size Size => bitmap.Size;
    public int Width => bitmap.Width;
    public int Height => bitmap.Height;
    public Bitmap Bitmap => bitmap;
    public bool IsDisposed => isDisposed;

    /// <summary>
    /// A transparent image of the given size.
    /// </summary>
    public GuiImage32(Size size)
    {
        bitmap = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
    }

    /// <summary>
    /// Takes over the bitmap. One in another pixel format is converted to 32bpp ARGB and then
    /// disposed.
    /// </summary>
    public GuiImage32(Bitmap bitmap)
    {
        if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
        {
            this.bitmap = bitmap;
        }
        else
        {
            this.bitmap = copyOf(bitmap);
            bitmap.Dispose();
        }
    }

    /// <summary>
    /// Loads an image file (PNG, BMP, JPEG, ...). The pixels are copied, so the file is not held
    /// open.
    /// </summary>
    public GuiImage32(string path)
    {
        using var loaded = new Bitmap(path);
        bitmap = copyOf(loaded);
    }

    /// <summary>
    /// Reads the pixels of a texture back from the GPU.
    /// </summary>
    public GuiImage32(IReadOnlyGLTexture32 tx)
    {
        bitmap = new Bitmap(tx.Width, tx.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        var pixels = tx.ToUnsignedIntArray();
        var argb = new int[pixels.Length];
        for (int i = 0; i < pixels.Length; i++)
        {
            // The texture gives R in the low byte and A in the high byte (RGBA read as reversed
            // 8888); the bitmap keeps B in the low byte, so R and B swap places.
            uint v = pixels[i];
            argb[i] = (int)((v & 0xFF00FF00) | ((v & 0xFF) << 16) | ((v >> 16) & 0xFF));
        }
        var data = bitmap.LockBits(Rectangle, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        Marshal.Copy(argb, 0, data.Scan0, argb.Length);
        bitmap.UnlockBits(data);
    }

    /// <summary>
    /// A 32bpp ARGB copy of any image, pixel for pixel, alpha included.
    /// </summary>
    private static Bitmap copyOf(Image src)
    {
        var result = new Bitmap(src.Width, src.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        using var g = Graphics.FromImage(result);
        g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
        g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height));
        return result;
    }

    public BrabeniaColor GetPixel(Point pt)
    {
        var c = bitmap.GetPixel(pt.X, pt.Y);
        return BrabeniaColor.FromARGB(c.A, c.R, c.G, c.B);
    }

    public GuiImage32 Clone(Rectangle rect)
    {
        return new GuiImage32(bitmap.Clone(rect, System.Drawing.Imaging.PixelFormat.Format32bppArgb));
    }

    public GuiImage32 Clone(int x, int y, int w, int h) => Clone(new Rectangle(x, y, w, h));

    public void Clear()
    {
        using var g = Graphics.FromImage(bitmap);
        g.Clear(Color.Transparent);
    }

    public void FillRectangle(BrabeniaColor color, Rectangle rect)
    {
        using var g = Graphics.FromImage(bitmap);
        using var brush = new SolidBrush(color.ToColor());
        g.FillRectangle(brush, rect);
    }

    /// <summary>
    /// Draws the image at the top-left corner in its own size.
    /// </summary>
    public void DrawImage(IGuiImage image)
    {
        using var g = Graphics.FromImage(bitmap);
        g.DrawImage(image.Bitmap, image.Rectangle);
    }

    public void DrawImage(IGuiImage image, float alpha)
    {
        using var g = Graphics.FromImage(bitmap);
        using var attributes = new ImageAttributes();
        attributes.SetColorMatrix(new ColorMatrix { Matrix33 = alpha });
        g.DrawImage(image.Bitmap, image.Rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
    }

    /// <summary>
    /// Inside rect, this image becomes baseImage with its colour multiplied by the palette colour
    /// of blendImage at the same place, as far as that colour's alpha goes; the alpha of baseImage
    /// is kept. Outside rect this image is unchanged.
    /// </summary>
    public void BlendMultiply(IGuiImage32 baseImage, IGuiImage8 blendImage, Rectangle rect)
    {
        rect.Intersect(Rectangle);
        rect.Intersect(baseImage.Rectangle);
        rect.Intersect(blendImage.Rectangle);

        var basePixels = (int[])baseImage.LockIntReadOnly().Pixels.Clone();
        baseImage.Unlock();
        var palette = blendImage.GetPalette();
        var blend = blendImage.Lock(GuiImageLockMode.ReadOnly);
        var indices = (byte[])blend.Pixels.Clone();
        blendImage.Unlock();

        var dst = LockInt(GuiImageLockMode.ReadWrite);
        for (int y = rect.Top; y < rect.Bottom; y++)
        {
            for (int x = rect.Left; x < rect.Right; x++)
            {
                int b = basePixels[y * baseImage.Width + x];
                var m = palette[indices[y * blendImage.Width + x]];
                int multiply(int c, byte f) => c - (c - c * f / 255) * m.A / 255;
                int r = multiply((b >> 16) & 0xFF, m.R);
                int g = multiply((b >> 8) & 0xFF, m.G);
                int bl = multiply(b & 0xFF, m.B);
                dst.Pixels[y * Width + x] = (int)((uint)b & 0xFF000000) | (r << 16) | (g << 8) | bl;
            }
        }
        Unlock();
    }

    public PrimitiveBitmapInt32 LockIntReadOnly() => LockInt(GuiImageLockMode.ReadOnly);

    public PrimitiveBitmapInt32 LockInt(GuiImageLockMode mode)
    {
        intLocker = BitsLockerInt32.Lock(bitmap, toImageLockMode(mode));
        return new PrimitiveBitmapInt32(intLocker.Size, intLocker.Pixels);
    }

    public PrimitiveBitmapByte32 LockByte(GuiImageLockMode mode)
    {
        byteLockMode = mode;
        byteLockData = bitmap.LockBits(Rectangle, toImageLockMode(mode), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        // A 32bpp row is always a whole number of 4-byte words, so rows have no padding.
        byteLockPixels = new PrimitiveBitmapByte32(Size);
        Marshal.Copy(byteLockData.Scan0, byteLockPixels.Pixels, 0, byteLockPixels.Pixels.Length);
        return byteLockPixels;
    }

    /// <summary>
    /// Ends the open lock; pixels changed under a WriteOnly or ReadWrite lock are written back.
    /// </summary>
    public void Unlock()
    {
        if (intLocker != null)
        {
            intLocker.Unlock();
            intLocker = null;
        }
        if (byteLockData != null)
        {
            if (byteLockMode != GuiImageLockMode.ReadOnly)
                Marshal.Copy(byteLockPixels!.Pixels, 0, byteLockData.Scan0, byteLockPixels.Pixels.Length);
            bitmap.UnlockBits(byteLockData);
            byteLockData = null;
            byteLockPixels = null;
        }
    }

    private static ImageLockMode toImageLockMode(GuiImageLockMode mode) => mode switch
    {
        GuiImageLockMode.WriteOnly => ImageLockMode.WriteOnly,
        GuiImageLockMode.ReadWrite => ImageLockMode.ReadWrite,
        _ => ImageLockMode.ReadOnly,
    };

    /// <summary>
    /// The file format follows the extension (.png, .bmp, .jpg/.jpeg); anything else is PNG.
    /// </summary>
    public void Save(string path)
    {
        Save(path, ImageFormat.None);
    }

    public void Save(string path, ImageFormat format)
    {
        if (format == ImageFormat.None)
        {
            format = System.IO.Path.GetExtension(path).ToLowerInvariant() switch
            {
                ".bmp" => ImageFormat.Bmp,
                ".jpg" or ".jpeg" => ImageFormat.Jpg,
                _ => ImageFormat.Png,
            };
        }
        var gdiFormat = format switch
        {
            ImageFormat.Bmp => System.Drawing.Imaging.ImageFormat.Bmp,
            ImageFormat.Jpg => System.Drawing.Imaging.ImageFormat.Jpeg,
            _ => System.Drawing.Imaging.ImageFormat.Png,
        };
        bitmap.Save(path, gdiFormat);
    }

    public void Dispose()
    {
        if (isDisposed) return;
        bitmap.Dispose();
        isDisposed = true;
    }
}
