/*
 * Inserts a frame. The constructor takes the root out of the frame, so the command holds it. Do
 * registers that root with the layer collection and points the frame at it by ID.
 */
namespace SpriteEditor;

/// <summary>
/// フレームを挿入するコマンド
/// A frame that brings its own root registers that root with the layers; undoing takes both out.
/// </summary>
internal class CanvasCommandInsertFrame : ICanvasCommand
{
    private readonly LayerCollection lc;
    private readonly FrameCollection fc;
    private readonly int index;
    private readonly CanvasFrame frame;
    private readonly ICanvasLayerRoot? root;
    private bool isDone;

    public CanvasCommandInsertFrame(CanvasModels models, int index, CanvasFrame frame)
    {
        lc = models.LayerCollection;
        fc = models.FrameCollection;
        this.index = index;
        this.frame = frame;
        root = frame.Root;
        frame.Root = null;
    }

    public void Dispose()
    {
        // Only a root outside the collection, before Do or after Undo, is disposed here.
        if (!isDone && root != null)
            CanvasCommandRemoveFrame.DisposeTree(root);
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        if (root != null)
        {
            lc.AddRoot(root);
            frame.RootLayerID = root.ID;
        }
        // An index past the end appends, e.g. index 10 with 3 frames inserts at 3.
        fc.Insert(Math.Min(index, fc.Count), frame);
        isDone = true;
    }

    public void Undo()
    {
        fc.Remove(frame.ID);
        if (root != null)
            lc.Remove(root.ID);
        isDone = false;
    }

    public void Redo() => Do();
}
