namespace SpriteEditor;

/// <summary>
/// The current and checked frames.
/// </summary>
internal class CanvasFacadeFrameSelector
{
    public event Action EvCurrentFrameChanged = () => { };
    public event Action EvCheckedFramesChanged = () => { };

    private readonly FrameSelector fs;

    public CanvasFacadeFrameSelector(ICanvas canvas, CanvasModels models)
    {
        fs = models.FrameSelector;
        // A frame whose root was just added (new, pasted, restored by undo) has no current layer
        // yet; its top layer is selected before anyone hears of the change.
        fs.EvCurrentFrameChanged += () => { canvas.SelectSomethings(); EvCurrentFrameChanged(); };
        fs.EvCheckedFramesChanged += () => EvCheckedFramesChanged();
    }

    public int CurrentFrame => fs.CurrentFrame;
    public int CurrentIndex => fs.CurrentIndex;
    public IReadOnlySet<int> CheckedFrames => fs.CheckedFrames;
    public bool CanDelete() => fs.CanDelete();
    public void SetCurrentFrame(int frameHash) => fs.SetCurrentFrame(frameHash);
    public void SetCurrentFrameIndex(int index) => fs.SetCurrentFrameIndex(index);
    public void SetCheckedFrames(IEnumerable<int> frameHashes) => fs.SetCheckedFrames(frameHashes);
    public void SetCheckedFrameIndexes(int[] indexes) => fs.SetCheckedFrameIndexes(indexes);
    public void ClearCheckedFrames() => fs.ClearCheckedFrames();
    public void MoveCurrentToPrev() => fs.MoveCurrentToPrev();
    public void MoveCurrentToNext() => fs.MoveCurrentToNext();
    public void MoveCurrentToFirst() => fs.MoveCurrentToFirst();
    public void MoveCurrentToLast() => fs.MoveCurrentToLast();
}
