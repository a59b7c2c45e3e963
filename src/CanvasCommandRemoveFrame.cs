/*
 * Removes one frame and, when no other frame uses its root layer, takes that root out of the layer
 * collection too. Do records the frame, its index and whether it was current each time it runs, so
 * Redo repeats the same work. Undo puts the root back, points the frame at it, reinserts the frame
 * at its old index and restores the current frame. The removed root is owned by the command only
 * while it is outside the layers.
 */
namespace SpriteEditor;

/// <summary>
/// フレームを削除するコマンド
/// A root no other frame shows goes out of the layers with its frame; undoing puts both back.
/// </summary>
internal class CanvasCommandRemoveFrame : ICanvasCommand
{
    private readonly LayerCollection lc;
    private readonly FrameCollection fc;
    private readonly FrameSelector fs;
    private readonly int frameHash;
    private CanvasFrame? frame;
    private ICanvasLayerRoot? removedRoot;
    private int undoIndex;
    private bool wasCurrent;

    public CanvasCommandRemoveFrame(CanvasModels models, int frameHash)
    {
        lc = models.LayerCollection;
        fc = models.FrameCollection;
        fs = models.FrameSelector;
        this.frameHash = frameHash;
    }

    public void Dispose()
    {
        // After Undo this field is null, so a root that went back into the collection is never
        // freed here.
        if (removedRoot != null && !lc.ContainsLayer(removedRoot))
            DisposeTree(removedRoot);
    }

    /// <summary>
    /// Disposes a layer tree that is no longer in any canvas.
    /// </summary>
    public static void DisposeTree(ICanvasLayer layer)
    {
        if (layer is ICanvasLayerParent parent)
        {
            // Children are copied to an array before recursing, so disposing them cannot change
            // the list being walked; each child is disposed before its parent.
            foreach (var child in parent.ParentState.Children.ToArray())
                DisposeTree(child);
        }
        layer.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        // These are read on every Do, so Redo works from the frame's state at that moment.
        frame = fc.GetFrame(frameHash);
        undoIndex = fc.IndexOf(frameHash);
        wasCurrent = fs.CurrentFrame == frameHash;
        int rootID = frame.RootLayerID;
        fc.Remove(frameHash);
        removedRoot = null;
        // A root that another remaining frame still points at stays in the layers.
        if (fc.Frames.All(x => x.RootLayerID != rootID) && lc.ContainsRootLayer(rootID))
        {
            removedRoot = lc.GetRootLayer(rootID);
            if (wasCurrent) fs.SelectAfterRemoval(undoIndex);
            lc.Remove(rootID);
        }
        else if (wasCurrent)
        {
            fs.SelectAfterRemoval(undoIndex);
        }
    }

    public void Undo()
    {
        if (frame == null) return;
        if (removedRoot != null)
        {
            lc.AddRoot(removedRoot);
            frame.RootLayerID = removedRoot.ID;
        }
        fc.Insert(undoIndex, frame);
        if (wasCurrent) fs.SetCurrentFrame(frame.ID);
        // Clearing the field hands the root back to the layer collection, so Dispose leaves it
        // alone.
        removedRoot = null;
    }

    public void Redo() => Do();
}
