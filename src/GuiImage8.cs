using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない8bitパレットカラー GUIイメージ。An 8bpp indexed GDI+ bitmap with a
/// 256-colour palette, owned by the image. Only one lock may be open at a time.
/// </summary>
internal class GuiImage8 : IGuiImage8, IDisposable
{
    private Bitmap bitmap;
    private bool isDisposed;

    private BitmapData? lockData;
    private PrimitiveBitmap8? lockPixels;
    private GuiImageLockMode lockMode;

    public Rectangle Rectangle => new(Point.Empty, bitmap.Size);
    public Size Size => bitmap.Size;
    public int Width => bitmap.Width;
    public int Height => bitmap.Height;
    public Bitmap Bitmap => bitmap;
    public bool IsDisposed => isDisposed;

    /// <summary>
    /// Every pixel is index 0 and every palette entry transparent.
    /// </summary>
    public GuiImage8(Size size)
    {
        bitmap = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
        var palette = bitmap.Palette;
        for (int i = 0; i < palette.Entries.Length; i++)
            palette.Entries[i] = Color.Transparent;
        bitmap.Palette = palette;
    }

    public BrabeniaColor GetPixel(Point pt)
    {
        var pixels = LockReadOnly();
        byte index = pixels.GetPixel(pt);
        Unlock();
        return GetPalette()[index];
    }

    public BrabeniaColor[] GetPalette()
    {
        // Palette returns a copy, so changes go through the setter below.
        return bitmap.Palette.Entries.Select(BrabeniaColor.FromColor).ToArray();
    }

    public void SetPaletteColor(int index, BrabeniaColor color)
    {
        var palette = bitmap.Palette;
        palette.Entries[index] = color.ToColor();
        bitmap.Palette = palette;
    }

    /// <summary>
    /// Sets the palette from index 0; entries past the colours given keep their colour.
    /// </summary>
    public void SetPaletteColors(BrabeniaColor[] colors)
    {
        var palette = bitmap.Palette;
        for (int i = 0; i < colors.Length && i < palette.Entries.Length; i++)
            palette.Entries[i] = colors[i].ToColor();
        bitmap.Palette = palette;
    }

    public PrimitiveBitmap8 LockReadOnly() => Lock(GuiImageLockMode.ReadOnly);

    /// <summary>
    /// The indices are copied out without the row padding of the bitmap.
    /// </summary>
    public PrimitiveBitmap8 Lock(GuiImageLockMode mode)
    {
        var lockMode = mode switch
        {
            GuiImageLockMode.WriteOnly => ImageLockMode.WriteOnly,
            GuiImageLockMode.ReadWrite => ImageLockMode.ReadWrite,
            _ => ImageLockMode.ReadOnly,
        };
        this.lockMode = mode;
        lockData = bitmap.LockBits(Rectangle, lockMode, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
        lockPixels = new PrimitiveBitmap8(Size);
        for (int y = 0; y < Height; y++)
            Marshal.Copy(lockData.Scan0 + y * lockData.Stride, lockPixels.Pixels, y * Width, Width);
        return lockPixels;
    }

    /// <summary>
    /// Ends the open lock; indices changed under a WriteOnly or ReadWrite lock are written back.
    /// </summary>
    public void Unlock()
    {
        if (lockData == null) return;
        if (lockMode != GuiImageLockMode.ReadOnly)
        {
            for (int y = 0; y < Height; y++)
                Marshal.Copy(lockPixels!.Pixels, y * Width, lockData.Scan0 + y * lockData.Stride, Width);
        }
        bitmap.UnlockBits(lockData);
        lockData = null;
        lockPixels = null;
    }

    public void Dispose()
    {
        if (isDisposed) return;
        bitmap.Dispose();
        isDisposed = true;
    }
}
