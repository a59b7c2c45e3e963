/*
 * Merges a given mask into the marquee mask, so the marquee covers both. Init snapshots the
 * marquee before Do runs. The first Do builds the merged state. Undo and Redo only apply one of
 * these two stored states.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーにマスクを加えるコマンド
/// The new mask covers both the old one and the given one.
/// </summary>
internal class CanvasCommandAddMarqueeMask : ICanvasCommand
{
    private readonly CanvasMarquee marquee;
    private readonly GLTexture8 mask;
    private readonly Point location;

    public CanvasCommandAddMarqueeMask(CanvasModels models, IReadOnlyGLTexture8 mask, Point location)
    {
        marquee = models.Marquee;
        // A private copy, so later changes to the caller's texture do not reach this command.
        this.mask = mask.Clone();
        this.location = location;
    }

    private CanvasCommandMarqueeState createState()
    {
        var newRect = new Rectangle(location, mask.Size);
        // With no current mask the new rectangle is used alone; otherwise the union is taken, e.g.
        // old bounds (0,0,4,4) and new (2,2,4,4) give (0,0,6,6), with the old mask drawn at (0,0)
        // and the new one at (2,2).
        var rect = marquee.Mask != null ? Rectangle.Union(marquee.Bounds, newRect) : newRect;
        using var result = new GLTexture8(rect.Size);
        GLPaint.SaveTarget("_canvas_command");
        GLPaint.SetTarget8(result);
        if (marquee.Mask != null)
            GLPaint.FillMask8(marquee.Mask, new Rectangle(marquee.Location.X - rect.X, marquee.Location.Y - rect.Y, marquee.Mask.Width, marquee.Mask.Height), new Rectangle(Point.Empty, marquee.Mask.Size), 255);
        GLPaint.FillMask8(mask, new Rectangle(location.X - rect.X, location.Y - rect.Y, mask.Width, mask.Height), new Rectangle(Point.Empty, mask.Size), 255);
        GLPaint.RestoreTarget("_canvas_command");
        mask.Dispose();
        return new CanvasCommandMarqueeState(result, rect.Location);
    }

    private CanvasCommandMarqueeState? undoState;
    private CanvasCommandMarqueeState? doneState;

    public void Dispose()
    {
        undoState?.Dispose();
        doneState?.Dispose();
    }

    public bool Init(ICanvasCommand prev)
    {
        undoState = new CanvasCommandMarqueeState(marquee);
        return false;
    }

    public void Do()
    {
        // createState disposes the mask copy, so it runs only on the first Do and the stored state
        // is reused after that.
        doneState ??= createState();
        doneState.Apply(marquee);
    }

    public void Undo() => undoState!.Apply(marquee);

    public void Redo() => doneState!.Apply(marquee);
}
