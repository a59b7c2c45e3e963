namespace SpriteEditor;

/// <summary>
/// A saved copy of the marquee mask and location, for the marquee commands to go back to.
/// </summary>
internal sealed class CanvasCommandMarqueeState : IDisposable
{
    private readonly GLTexture8? mask;
    private readonly Point location;

    public CanvasCommandMarqueeState(CanvasMarquee marquee)
    {
        mask = marquee.Mask?.Clone();
        location = marquee.Location;
    }

    public CanvasCommandMarqueeState(IReadOnlyGLTexture8? mask, Point location)
    {
        this.mask = mask?.Clone();
        this.location = location;
    }

    public IReadOnlyGLTexture8? Mask => mask;
    public Point Location => location;

    public void Apply(CanvasMarquee marquee) => marquee.SetMask(mask, location);

    public void Dispose() => mask?.Dispose();
}
