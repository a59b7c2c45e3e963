/*
 * Replaces the marquee mask and location. Init snapshots the present marquee for Undo, and the
 * first Do builds the new state once, which Redo applies again.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーのマスクを設定するコマンド
/// </summary>
internal class CanvasCommandSetMarqueeMask : ICanvasCommand
{
    private readonly CanvasMarquee marquee;
    private readonly GLTexture8 mask;
    private readonly Point location;

    public CanvasCommandSetMarqueeMask(CanvasModels models, IReadOnlyGLTexture8 mask, Point location)
    {
        marquee = models.Marquee;
        // A copy is kept, so the caller may change or free its texture after the call.
        this.mask = mask.Clone();
        this.location = location;
    }

    private CanvasCommandMarqueeState createState()
    {
        var state = new CanvasCommandMarqueeState(mask, location);
        // The state holds its own clone, so this copy is freed. Because of the ??= in Do, this
        // runs only once.
        mask.Dispose();
        return state;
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
