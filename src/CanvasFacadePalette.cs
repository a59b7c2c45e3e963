/*
 * Gives views the palette's colours and the main and sub colour indexes, and relays events from
 * the palette, the selector and the palette marquee with the canvas attached. There are two colour
 * sets, surface colours and real colours, and each has a per-index change event and a whole-set
 * change event. The palette's selection gets its own read-only facade, built once in the
 * constructor.
 */
namespace SpriteEditor;

/// <summary>
/// The palette of a canvas as the views see it; changes to colours go through Cmd.Palette.
/// </summary>
internal class CanvasFacadePalette
{
    /// <summary>
    /// Empty default handlers let every event be raised when nothing has subscribed.
    /// </summary>
    public event EventCanvas<byte> EvMainColorIndexChanged = (a, b) => { };
    public event EventCanvas<byte> EvSubColorIndexChanged = (a, b) => { };
    public event Action<ICanvas, int, NztkColor> EvRealColorChanged = (a, b, c) => { };
    public event EventCanvas EvRealColorsChanged = a => { };
    public event Action<ICanvas, int, NztkColor> EvSurfaceColorChanged = (a, b, c) => { };
    public event EventCanvas EvSurfaceColorsChanged = a => { };

    private readonly CanvasPalette palette;
    private readonly PaletteSelector ps;

    public CanvasFacadePaletteMarquee Marquee { get; }

    public CanvasFacadePalette(ICanvas canvas, CanvasModels models)
    {
        palette = models.Palette;
        ps = models.PaletteSelector;
        // Built from the palette's own marquee, so its events are relayed from construction on.
        Marquee = new CanvasFacadePaletteMarquee(canvas, palette.Marquee);
        ps.EvMainColorIndexChanged += x => EvMainColorIndexChanged(canvas, x);
        ps.EvSubColorIndexChanged += x => EvSubColorIndexChanged(canvas, x);
        palette.EvRealColorChanged += (i, c) => EvRealColorChanged(canvas, i, c);
        palette.EvRealColorsChanged += () => EvRealColorsChanged(canvas);
        palette.EvSurfaceColorChanged += (i, c) => EvSurfaceColorChanged(canvas, i, c);
        palette.EvSurfaceColorsChanged += () => EvSurfaceColorsChanged(canvas);
    }

    /// <summary>
    /// Setting an index writes straight to the selector, with no undo step, and the selector's
    /// change event is relayed above.
    /// </summary>
    public byte MainColorIndex { get => ps.MainColorIndex; set => ps.MainColorIndex = value; }
    public byte SubColorIndex { get => ps.SubColorIndex; set => ps.SubColorIndex = value; }

    public IReadOnlyGLTexturePalette Texture => palette.Texture;

    public NztkColor GetSurfaceColor(int index) => palette.GetSurfaceColor(index);
    public NztkColor[] GetSurfaceColors() => palette.GetSurfaceColors();
    public NztkColor GetRealColor(int index) => palette.GetRealColor(index);
    public NztkColor[] GetRealColors() => palette.GetRealColors();
    /// <summary>
    /// The main and sub colours are looked up among the surface colours, not the real colours.
    /// </summary>
    public NztkColor GetMainColor() => palette.GetSurfaceColor(ps.MainColorIndex);
    public NztkColor GetSubColor() => palette.GetSurfaceColor(ps.SubColorIndex);
    public bool IsIndexSelected(int index) => palette.IsIndexSelected(index);
}

/// <summary>
/// The palette selection as the views see it.
/// </summary>
internal class CanvasFacadePaletteMarquee : IReadOnlyPaletteMarquee
{
    /// <summary>
    /// These start with empty handlers, like the palette events above.
    /// </summary>
    public event EventCanvas EvUpdated = a => { };
    public event EventCanvas EvFloatedUp = a => { };

    private readonly CanvasPaletteMarquee marquee;

    public CanvasFacadePaletteMarquee(ICanvas canvas, CanvasPaletteMarquee marquee)
    {
        this.marquee = marquee;
        marquee.EvUpdated += () => EvUpdated(canvas);
        marquee.EvFloatedUp += () => EvFloatedUp(canvas);
    }

    /// <summary>
    /// Every member reads the wrapped marquee directly, and Mask and Colors are returned as the
    /// marquee gives them, not copied here.
    /// </summary>
    public bool Enabled => marquee.Enabled;
    public bool IsFloating => marquee.IsFloating;
    public int Location => marquee.Location;
    public bool[] Mask => marquee.Mask;
    public NztkColor[] Colors => marquee.Colors;
}
