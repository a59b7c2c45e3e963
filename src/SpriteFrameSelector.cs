namespace SpriteEditor;

/// <summary>
/// The current sprite frame and the checked ones, by index; -1 means no current frame. Removing,
/// adding and moving frames keep the selection on the same frames where they still exist.
/// </summary>
internal class SpriteFrameSelector
{
    public event Action EvCurrentSpriteChanged = () => { };
    public event Action EvCheckedSpritesChanged = () => { };

    private readonly SpriteFrameCollection sfc;
    private CanvasSpriteFrame? current;
    private List<CanvasSpriteFrame> checkedSprites = new();

    public SpriteFrameSelector(SpriteFrameCollection sfc)
    {
        this.sfc = sfc;
        sfc.EvRemoved += onRemoved;
        sfc.EvRearranged += () => { EvCurrentSpriteChanged(); EvCheckedSpritesChanged(); };
    }

    public int CurrentSpriteIndex => current != null ? sfc.IndexOf(current) : -1;

    public CanvasSpriteFrame? Current => current;

    public int[] CheckedSpriteIndexes => checkedSprites.Select(sfc.IndexOf).Where(x => x != -1).OrderBy(x => x).ToArray();

    public void SetCurrentByIndex(int index)
    {
        var next = index >= 0 && index < sfc.Sprites.Count ? sfc.Sprites[index] : null;
        if (next == current) return;
        current = next;
        if (current != null && checkedSprites.Remove(current))
            EvCheckedSpritesChanged();
        EvCurrentSpriteChanged();
    }

    public void SetCheckedByIndexes(int[] indexes)
    {
        checkedSprites = indexes.Where(i => i >= 0 && i < sfc.Sprites.Count)
            .Select(i => sfc.Sprites[i]).Where(x => x != current).Distinct().ToList();
        EvCheckedSpritesChanged();
    }

    /// <summary>
    /// Current first, then the checked frames in list order.
    /// </summary>
    public CanvasSpriteFrame[] GetSelected()
    {
        var list = new List<CanvasSpriteFrame>();
        if (current != null) list.Add(current);
        list.AddRange(CheckedSpriteIndexes.Select(i => sfc.Sprites[i]));
        return list.ToArray();
    }

    private void onRemoved(int id, int index)
    {
        if (checkedSprites.RemoveAll(x => x.ID == id) > 0)
            EvCheckedSpritesChanged();
        if (current != null && current.ID == id)
        {
            // The frame that took its place becomes current, or the new last one.
            current = sfc.Sprites.Count == 0 ? null : sfc.Sprites[Math.Min(index, sfc.Sprites.Count - 1)];
            EvCurrentSpriteChanged();
        }
    }
}
