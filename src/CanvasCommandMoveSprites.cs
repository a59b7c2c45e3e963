/*
 * Reorders sprite frames as one undoable step. Init reads the present order and works out the
 * target order once, and Do, Undo and Redo only hand one of those two arrays to Rearrange.
 */
namespace SpriteEditor;

/// <summary>
/// 選択中のスプライト枠を移動するコマンド
/// The current and checked frames, in list order, are put before the frame at index (index = Count
/// puts them last).
/// </summary>
internal class CanvasCommandMoveSprites : ICanvasCommand
{
    private readonly int index;
    private readonly SpriteFrameCollection sfc;
    private readonly SpriteFrameSelector sfs;
    private CanvasSpriteFrame[] undoOrder = Array.Empty<CanvasSpriteFrame>();
    private CanvasSpriteFrame[] doneOrder = Array.Empty<CanvasSpriteFrame>();

    public CanvasCommandMoveSprites(int index, SpriteFrameCollection sfc, SpriteFrameSelector sfs)
    {
        this.index = index;
        this.sfc = sfc;
        this.sfs = sfs;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoOrder = sfc.Sprites.ToArray();
        var moved = sfs.GetSelected().ToHashSet();
        // index counts places in the old list, selected frames included. For example, order A B C
        // D with B and D selected and index 1 gives before A, moved B D and after C, so the result
        // is A B D C.
        var before = undoOrder.Take(index).Where(x => !moved.Contains(x));
        var after = undoOrder.Skip(index).Where(x => !moved.Contains(x));
        doneOrder = before.Concat(undoOrder.Where(moved.Contains)).Concat(after).ToArray();
        return false;
    }

    public void Do() => sfc.Rearrange(doneOrder);

    public void Undo() => sfc.Rearrange(undoOrder);

    public void Redo() => Do();
}
