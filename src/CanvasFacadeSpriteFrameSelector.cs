/*
 * Wraps the canvas model's sprite frame selector for the views: the current index, checked indexes
 * and selected IDs are read straight from the model, setters pass straight through, and the
 * model's two change events are re-raised as this class's own.
 */
namespace SpriteEditor;

/// <summary>
/// The current and checked sprite frames.
/// </summary>
internal class CanvasFacadeSpriteFrameSelector
{
    public event Action EvCurrentSpriteChanged = () => { };
    public event Action EvCheckedSpritesChanged = () => { };

    private readonly SpriteFrameSelector sfs;

    public CanvasFacadeSpriteFrameSelector(CanvasModels models)
    {
        sfs = models.SpriteFrameSelector;
        sfs.EvCurrentSpriteChanged += () => EvCurrentSpriteChanged();
        sfs.EvCheckedSpritesChanged += () => EvCheckedSpritesChanged();
    }

    public int CurrentIndex => sfs.CurrentSpriteIndex;
    /// <summary>
    /// -1 is the model's value for no current sprite; IsCurrentPresent gives the same answer.
    /// </summary>
    public bool HasCurrent => sfs.CurrentSpriteIndex != -1;
    public bool IsCurrentPresent => HasCurrent;
    public int[] CheckedSpriteIndexes => sfs.CheckedSpriteIndexes;
    public int[] GetSelectedIDs() => sfs.GetSelected().Select(x => x.ID).ToArray();
    public void SetCurrentByIndex(int index) => sfs.SetCurrentByIndex(index);
    public void SetCheckedSpriteIndexes(int[] indexes) => sfs.SetCheckedByIndexes(indexes);
}
