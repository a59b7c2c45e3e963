namespace SpriteEditor;

/// <summary>
/// The current frame and the checked ones, by hash. The current frame's root becomes the current
/// root of the layer selector, so the canvas shows and edits that frame.
/// </summary>
internal class FrameSelector
{
    public event Action EvCurrentFrameChanged = () => { };
    public event Action EvCheckedFramesChanged = () => { };

    private readonly FrameCollection fc;
    private readonly LayerSelector ls;
    private HashSet<int> checkedFrames = new();

    public FrameSelector(FrameCollection fc, LayerSelector ls)
    {
        this.fc = fc;
        this.ls = ls;
        fc.EvFrameRemoved += onFrameRemoved;
        fc.EvFrameMoved += a => EvCurrentFrameChanged();
    }

    /// <summary>
    /// -1 when there is no current frame.
    /// </summary>
    public int CurrentFrame { get; private set; } = -1;

    public int CurrentIndex => CurrentFrame == -1 ? -1 : fc.IndexOf(CurrentFrame);

    public IReadOnlySet<int> CheckedFrames => checkedFrames;

    public void SetCurrentFrame(int hash)
    {
        if (hash == CurrentFrame) return;
        CurrentFrame = hash;
        if (hash != -1)
        {
            ls.SetCurrentRoot(fc.GetFrame(hash).RootLayerID);
            if (checkedFrames.Remove(hash))
                EvCheckedFramesChanged();
        }
        EvCurrentFrameChanged();
    }

    public void SetCurrentFrameIndex(int index)
    {
        if (index < 0 || index >= fc.Count) return;
        SetCurrentFrame(fc.Frames[index].ID);
    }

    public void SetCheckedFrames(IEnumerable<int> hashes)
    {
        checkedFrames = new HashSet<int>(hashes.Where(x => x != CurrentFrame && fc.IndexOf(x) != -1));
        EvCheckedFramesChanged();
    }

    public void SetCheckedFrameIndexes(int[] indexes)
    {
        SetCheckedFrames(indexes.Where(i => i >= 0 && i < fc.Count).Select(i => fc.Frames[i].ID));
    }

    public void ClearCheckedFrames() => SetCheckedFrames(Array.Empty<int>());

    /// <summary>
    /// A frame can be deleted while at least one other frame would remain.
    /// </summary>
    public bool CanDelete() => CurrentFrame != -1 && fc.Count > 1 + checkedFrames.Count;

    public void MoveCurrentToPrev() => SetCurrentFrameIndex(CurrentIndex - 1);
    public void MoveCurrentToNext() => SetCurrentFrameIndex(CurrentIndex + 1);
    public void MoveCurrentToFirst() => SetCurrentFrameIndex(0);
    public void MoveCurrentToLast() => SetCurrentFrameIndex(fc.Count - 1);

    private void onFrameRemoved(int hash)
    {
        if (checkedFrames.Remove(hash))
            EvCheckedFramesChanged();
    }

    /// <summary>
    /// After the current frame is removed, the frame now at index (or the last) becomes current.
    /// </summary>
    public void SelectAfterRemoval(int index)
    {
        if (fc.IndexOf(CurrentFrame) != -1) return;
        CurrentFrame = -1;
        SetCurrentFrameIndex(Math.Min(index, fc.Count - 1));
    }
}
