namespace SpriteEditor;

/// <summary>
/// Moves the current frame and the checked frames, in their order, into the gap before index, as
/// CanvasCommandMoveSprites does for sprites. The orders before and after are taken in Init, so
/// undo and redo restore them exactly.
/// </summary>
internal class CanvasCommandMoveFrames : ICanvasCommand
{
    private readonly int index;
    private readonly FrameCollection fc;
    private readonly FrameSelector fs;
    private int[] undoOrder = Array.Empty<int>();
    private int[] doneOrder = Array.Empty<int>();

    public CanvasCommandMoveFrames(int index, FrameCollection fc, FrameSelector fs)
    {
        this.index = index;
        this.fc = fc;
        this.fs = fs;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoOrder = fc.GetFrameHashes();
        var moved = undoOrder.Where(x => x == fs.CurrentFrame || fs.CheckedFrames.Contains(x)).ToHashSet();
        var before = undoOrder.Take(index).Where(x => !moved.Contains(x));
        var after = undoOrder.Skip(index).Where(x => !moved.Contains(x));
        doneOrder = before.Concat(undoOrder.Where(moved.Contains)).Concat(after).ToArray();
        return false;
    }

    public void Do() => arrange(doneOrder);

    public void Undo() => arrange(undoOrder);

    public void Redo() => Do();

    /// <summary>
    /// Puts each frame at its place from the front; a frame already in place is not moved.
    /// </summary>
    private void arrange(int[] order)
    {
        for (int i = 0; i < order.Length; i++)
        {
            if (fc.IndexOf(order[i]) != i) fc.Move(order[i], i);
        }
    }
}
