/*
 * Clears the marquee. Init snapshots the current marquee. Do applies an empty state with no mask
 * at the origin, built once and kept. Undo and Redo apply the snapshot or the empty state.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーを解除するコマンド
/// </summary>
internal class CanvasCommandDisableMarquee : ICanvasCommand
{
    private readonly CanvasMarquee marquee;

    public CanvasCommandDisableMarquee(CanvasModels models)
    {
        marquee = models.Marquee;
    }

    /// <summary>
    /// A null mask is the state with no marquee.
    /// </summary>
    private CanvasCommandMarqueeState createState() => new CanvasCommandMarqueeState(null, Point.Empty);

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
