/*
 * Removes the area of a given mask from the marquee. Init snapshots the marquee for Undo. The
 * first Do clears the covered pixels, crops what is left and builds the new state once; Redo
 * applies that state again.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーからマスクを取り除くコマンド
/// The mask is cut to the pixels left; with none left the marquee is disabled.
/// </summary>
internal class CanvasCommandSubtractMarqueeMask : ICanvasCommand
{
    private readonly CanvasMarquee marquee;
    private readonly GLTexture8 mask;
    private readonly Point location;

    public CanvasCommandSubtractMarqueeMask(CanvasModels models, IReadOnlyGLTexture8 mask, Point location)
    {
        marquee = models.Marquee;
        this.mask = mask.Clone();
        this.location = location;
    }

    private CanvasCommandMarqueeState createState()
    {
        if (marquee.Mask == null)
        {
            // The kept copy is freed on every path, since createState runs only once.
            mask.Dispose();
            return new CanvasCommandMarqueeState(null, Point.Empty);
        }
        var loc = marquee.Location;
        using var result = marquee.Mask.Clone();
        GLPaint.SaveTarget("_canvas_command");
        GLPaint.SetTarget8(result);
        // The subtracted mask is placed relative to the marquee and set to 0. For example,
        // location (12,8) with the marquee at (10,5) starts at (2,3).
        GLPaint.FillMask8(mask, new Rectangle(location.X - loc.X, location.Y - loc.Y, mask.Width, mask.Height), new Rectangle(Point.Empty, mask.Size), 0);
        GLPaint.RestoreTarget("_canvas_command");
        mask.Dispose();

        var drawn = GLPaint.AnalyzeDrawnRect8(result);
        // Nothing left means a state with no mask.
        if (drawn.Width <= 0 || drawn.Height <= 0)
            return new CanvasCommandMarqueeState(null, Point.Empty);
        using var cropped = result.Clone(drawn);
        // The location moves by the crop offset. For example, a marquee at (10,5) with the drawn
        // area starting at (4,1) gives (14,6). The state clones cropped, so the using frees only
        // this temporary.
        return new CanvasCommandMarqueeState(cropped, new Point(loc.X + drawn.X, loc.Y + drawn.Y));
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
        doneState ??= createState();
        doneState.Apply(marquee);
    }

    public void Undo() => undoState!.Apply(marquee);

    public void Redo() => doneState!.Apply(marquee);
}
