/*
 * Removes one sprite frame from its collection so the removal can be undone. Do saves the frame's
 * index, the collection's Size and whether the frame was current, then removes it. Undo uses those
 * to put it back.
 */
namespace SpriteEditor;

/// <summary>
/// スプライト枠を削除するコマンド
/// Undoing puts the frame back at its index; if it was the last frame, with the old frame size.
/// </summary>
internal class CanvasCommandRemoveSprite : ICanvasCommand
{
    private readonly CanvasSpriteFrame sprite;
    private readonly SpriteFrameCollection sfc;
    private readonly SpriteFrameSelector sfs;
    private int undoIndex;
    private Size undoSize;
    private bool wasCurrent;

    public CanvasCommandRemoveSprite(CanvasSpriteFrame sprite, SpriteFrameCollection sfc, SpriteFrameSelector sfs)
    {
        this.sprite = sprite;
        this.sfc = sfc;
        this.sfs = sfs;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        undoIndex = sfc.IndexOf(sprite);
        undoSize = sfc.Size;
        wasCurrent = sfs.Current == sprite;
        sfc.Remove(sprite);
    }

    public void Undo()
    {
        // An index of -1 from Do leaves nothing to put back.
        if (undoIndex == -1) return;
        // An empty collection gets the frame through SetFirst with the saved size, not Insert.
        if (sfc.Sprites.Count == 0)
            sfc.SetFirst(undoSize, sprite);
        else
            sfc.Insert(undoIndex, sprite);
        if (wasCurrent)
            sfs.SetCurrentByIndex(undoIndex);
    }

    public void Redo() => Do();
}
