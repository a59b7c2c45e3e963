namespace SpriteEditor;

/// <summary>
/// The 256 real colours pixels index into, and the surface colours shown: the real ones with any
/// floating palette selection laid over them. The GL palette texture holds the surface colours, so
/// the canvas shows what the palette shows.
/// </summary>
internal class CanvasPalette : IDisposable
{
    public const int Length = 256;

    public event Action<int, NztkColor> EvRealColorChanged = (a, b) => { };
    public event Action EvRealColorsChanged = () => { };
    public event Action<int, NztkColor> EvSurfaceColorChanged = (a, b) => { };
    public event Action EvSurfaceColorsChanged = () => { };

    private readonly NztkColor[] real = new NztkColor[Length];
    private readonly GLTexturePalette texture;

    public CanvasPaletteMarquee Marquee { get; } = new CanvasPaletteMarquee();

    public IReadOnlyGLTexturePalette Texture => texture;

    public CanvasPalette(NztkColor[] colors)
    {
        Array.Copy(colors, real, Math.Min(colors.Length, Length));
        texture = new GLTexturePalette();
        texture.SetColors(real, 0);
        Marquee.EvUpdated += updateSurface;
    }

    public void Dispose()
    {
        texture.Dispose();
    }

    public NztkColor GetRealColor(int index) => real[index];

    public NztkColor[] GetRealColors() => (NztkColor[])real.Clone();

    public NztkColor GetSurfaceColor(int index)
    {
        if (Marquee.IsFloating && Marquee.IsIndexSelected(index))
            return Marquee.Colors[index - Marquee.Location];
        return real[index];
    }

    public NztkColor[] GetSurfaceColors()
    {
        var colors = new NztkColor[Length];
        for (int i = 0; i < Length; i++)
            colors[i] = GetSurfaceColor(i);
        return colors;
    }

    public bool IsIndexSelected(int index) => Marquee.IsIndexSelected(index);

    public void SetRealColor(int index, NztkColor color)
    {
        real[index] = color;
        EvRealColorChanged(index, color);
        texture.SetColor(index, GetSurfaceColor(index));
        EvSurfaceColorChanged(index, GetSurfaceColor(index));
    }

    /// <summary>
    /// Writes colors from offset on; entries past the end of the palette are ignored.
    /// </summary>
    public void SetRealColors(NztkColor[] colors, int offset)
    {
        for (int i = 0; i < colors.Length && offset + i < Length; i++)
        {
            if (offset + i >= 0)
                real[offset + i] = colors[i];
        }
        EvRealColorsChanged();
        updateSurface();
    }

    private void updateSurface()
    {
        texture.SetColors(GetSurfaceColors(), 0);
        EvSurfaceColorsChanged();
    }
}
