/*
 * Floats the given colours in the palette selection. Init saves the whole selection state, which
 * Undo restores. Every step marks all papers for refresh, since the canvas shows the floating
 * colours.
 */
namespace SpriteEditor;

/// <summary>
/// パレットの選択範囲に色を浮かせるコマンド
/// The colours float over the selection until they are landed; the canvas shows them meanwhile.
/// </summary>
internal class CanvasCommandSetPaletteMarqueeColors : ICanvasCommand
{
    private readonly CanvasPalette palette;
    private readonly LayerCollection lc;
    private readonly NztkColor[] colors;
    private (bool[]? mask, int location, bool isFloating, NztkColor[] colors) undoState;

    public CanvasCommandSetPaletteMarqueeColors(CanvasPalette palette, LayerCollection lc, NztkColor[] colors)
    {
        this.palette = palette;
        this.lc = lc;
        // Copied, so Redo floats the same colours even if the caller's array changes.
        this.colors = colors.ToArray();
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoState = palette.Marquee.Save();
        return false;
    }

    public void Do()
    {
        palette.Marquee.Float(colors);
        lc.ReserveAllPaperRefresh();
    }

    public void Undo()
    {
        palette.Marquee.Restore(undoState);
        lc.ReserveAllPaperRefresh();
    }

    public void Redo() => Do();
}
