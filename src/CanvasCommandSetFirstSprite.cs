/*
 * Sets the frame size and the first sprite frame, and makes index 0 current. Undo only removes
 * that sprite again; Redo repeats both steps.
 */
namespace SpriteEditor;

/// <summary>
/// 最初のスプライト枠を設定するコマンド
/// Sets the frame size with the first frame, which becomes current.
/// </summary>
internal class CanvasCommandSetFirstSprite : ICanvasCommand
{
    private readonly Size size;
    private readonly CanvasSpriteFrame sprite;
    private readonly SpriteFrameCollection sfc;
    private readonly SpriteFrameSelector sfs;

    public CanvasCommandSetFirstSprite(Size size, CanvasSpriteFrame sprite, SpriteFrameCollection sfc, SpriteFrameSelector sfs)
    {
        this.size = size;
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
        sfc.SetFirst(size, sprite);
        sfs.SetCurrentByIndex(0);
    }

    /// <summary>
    /// Only the sprite is removed; the size and the selection are not set back here.
    /// </summary>
    public void Undo() => sfc.Remove(sprite);

    public void Redo() => Do();
}
