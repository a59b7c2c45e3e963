/*
 * Inserts a sprite frame into the collection at a position clamped to its size, and takes the same
 * object out again on undo.
 */
namespace SpriteEditor;

/// <summary>
/// スプライト枠を挿入するコマンド
/// </summary>
internal class CanvasCommandInsertSprite : ICanvasCommand
{
    private readonly int index;
    private readonly CanvasSpriteFrame sprite;
    private readonly SpriteFrameCollection sfc;
    private readonly SpriteFrameSelector sfs;

    public CanvasCommandInsertSprite(int index, CanvasSpriteFrame sprite, SpriteFrameCollection sfc, SpriteFrameSelector sfs)
    {
        this.index = index;
        this.sprite = sprite;
        this.sfc = sfc;
        this.sfs = sfs;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev) => false;

    /// <summary>
    /// E.g. index 7 with 4 sprites inserts at 4, the end.
    /// </summary>
    public void Do() => sfc.Insert(Math.Min(index, sfc.Sprites.Count), sprite);

    public void Undo() => sfc.Remove(sprite);

    public void Redo() => Do();
}
