namespace SpriteEditor;

/// <summary>
/// A 256-colour palette kept both as colours and as a 256 x 1 RGBA texture, so shaders can look
/// up the colour of a palette index with texelFetch at (index, 0). A new palette is all
/// transparent. Needs a current GL context.
/// </summary>
internal class GLTexturePalette : IGLTexturePalette, IDisposable
{
    public const int LENGTH = 256;

    private readonly BrabeniaColor[] colors = new BrabeniaColor[LENGTH];
    private readonly GLTexture32 colorTexture;

    public event Action<int, BrabeniaColor> EvColorChanged = delegate { };
    public event Action EvColorsChanged = delegate { };

    public int Length => LENGTH;

    public IReadOnlyGLTexture32 ColorTexture => colorTexture;

    public GLTexturePalette()
    {
        for (int i = 0; i < LENGTH; i++)
            colors[i] = BrabeniaColor.Transparent;
        colorTexture = new GLTexture32(new Size(LENGTH, 1));
    }

    public GLTexturePalette(BrabeniaColor[] colors) : this()
    {
        SetColors(colors);
    }

    public GLTexturePalette Clone() => new(colors);

    public BrabeniaColor GetColor(int index) => colors[index];

    public BrabeniaColor[] GetColors() => (BrabeniaColor[])colors.Clone();

    public void SetColor(int index, BrabeniaColor color)
    {
        colors[index] = color;
        colorTexture.SetPixel(index, 0, color);
        EvColorChanged(index, color);
    }

    /// <summary>
    /// Colours that would run past the last index are left out.
    /// </summary>
    public void SetColors(BrabeniaColor[] colors, int offset = 0)
    {
        int count = Math.Min(colors.Length, LENGTH - offset);
        if (count <= 0) return;
        Array.Copy(colors, 0, this.colors, offset, count);
        var sent = new BrabeniaColor[count];
        Array.Copy(colors, sent, count);
        colorTexture.SetPixels(offset, 0, count, 1, sent);
        EvColorsChanged();
    }

    public void Dispose()
    {
        colorTexture.Dispose();
    }
}
