/*
 * Changes the palette colour at one index. Init remembers the colour there, and Do, Undo and Redo
 * all go through set.
 */
namespace SpriteEditor;

/// <summary>
/// パレットの色を変更するコマンド
/// </summary>
internal class CanvasCommandSetColor : ICanvasCommand
{
    private readonly CanvasPalette palette;
    private readonly LayerCollection lc;
    private readonly byte index;
    private readonly NztkColor color;
    private NztkColor undoColor;

    public CanvasCommandSetColor(CanvasPalette palette, LayerCollection lc, byte index, NztkColor color)
    {
        this.palette = palette;
        this.lc = lc;
        this.index = index;
        this.color = color;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoColor = palette.GetRealColor(index);
        return false;
    }

    private void set(NztkColor c)
    {
        palette.SetRealColor(index, c);
        // Any paper may use this index, so every paper is marked for refresh.
        lc.ReserveAllPaperRefresh();
    }

    public void Do() => set(color);

    public void Undo() => set(undoColor);

    public void Redo() => set(color);
}
