namespace SpriteEditor;

/// <summary>
/// The canvas selection as the views see it; changes go through Cmd.Marquee.
/// </summary>
internal class CanvasFacadeMarquee
{
    public event EventCanvas EvEnabledChanged = a => { };
    public event EventCanvas EvBorderUpdated = a => { };
    public event EventCanvas EvTranslated = a => { };

    private readonly CanvasMarquee marquee;
    private readonly LayerSelector ls;

    public CanvasFacadeMarquee(ICanvas canvas, CanvasModels models)
    {
        marquee = models.Marquee;
        ls = models.LayerSelector;
        marquee.EvEnabledChanged += () => EvEnabledChanged(canvas);
        marquee.EvBorderUpdated += () => EvBorderUpdated(canvas);
        marquee.EvTranslated += () => EvTranslated(canvas);
    }

    public bool Enabled => marquee.Enabled;
    public IReadOnlyGLTexture8? Mask => marquee.Mask;
    public Point Location => marquee.Location;
    public Size Size => marquee.Size;
    public Rectangle Bounds => marquee.Bounds;
    public MarqueeBorder Border => marquee.Border;
    public bool Contains(Point pt) => marquee.Contains(pt);

    /// <summary>
    /// Floating while papers carry lifted pixels, selected while only the outline is set.
    /// </summary>
    public MarqueeStatus Status
    {
        get
        {
            if (!marquee.Enabled) return MarqueeStatus.Disabled;
            if (ls.CurrentRoot != null && ls.CurrentRoot.HasMarqueeAttachedLayer()) return MarqueeStatus.Floating;
            return MarqueeStatus.Selected;
        }
    }
}
