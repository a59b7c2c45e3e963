namespace SpriteEditor;

/// <summary>
/// 32-bit colours as bytes, four per pixel in B, G, R, A order (the memory order of a 32bpp ARGB
/// bitmap), row-major without padding.
/// </summary>
internal class PrimitiveBitmapByte32 : IPrimitiveBitmapByte32
{
    private readonly int width, height;

    public Size Size => new(width, height);
    public int Width => width;
    public int Height => height;

    public byte[] Pixels { get; }

    public PrimitiveBitmapByte32(Size size)
    {
        width = size.Width;
        height = size.Height;
        Pixels = new byte[size.Width * size.Height * 4];
    }
}
