/*
 * Writes a run of palette colours starting at offset. Init saves the whole palette, so Undo writes
 * every colour back from index 0 rather than just the changed run. Each step marks all papers for
 * refresh.
 */
namespace SpriteEditor;

/// <summary>
/// パレットの連続した色を変更するコマンド
/// Writes colors from offset on.
/// </summary>
internal class CanvasCommandSetColors : ICanvasCommand
{
    private readonly CanvasPalette palette;
    private readonly LayerCollection lc;
    private readonly NztkColor[] colors;
    private readonly int offset;
    private NztkColor[] undoColors = Array.Empty<NztkColor>();

    public CanvasCommandSetColors(CanvasPalette palette, LayerCollection lc, NztkColor[] colors, int offset)
    {
        this.palette = palette;
        this.lc = lc;
        // Copied, so later changes to the caller's array do not alter what Do and Redo write.
        this.colors = colors.ToArray();
        this.offset = offset;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoColors = palette.GetRealColors();
        return false;
    }

    public void Do()
    {
        palette.SetRealColors(colors, offset);
        lc.ReserveAllPaperRefresh();
    }

    public void Undo()
    {
        palette.SetRealColors(undoColors, 0);
        lc.ReserveAllPaperRefresh();
    }

    public void Redo() => Do();
}
