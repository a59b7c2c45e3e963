/*
 * Clears the palette selection by setting a null mask at location 0, and keeps the state saved in
 * Init so Undo can restore it.
 */
namespace SpriteEditor;

/// <summary>
/// パレットの選択範囲を解除するコマンド
/// </summary>
internal class CanvasCommandDisablePaletteMarquee : ICanvasCommand
{
    private readonly CanvasPalette palette;

    private (bool[]? mask, int location, bool isFloating, NztkColor[] colors) undoState;

    public CanvasCommandDisablePaletteMarquee(CanvasPalette palette)
    {
        this.palette = palette;

    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // Saved here, before Do runs, so the snapshot holds the selection still in place.
        undoState = palette.Marquee.Save();
        return false;
    }

    public void Do() => palette.Marquee.Set(null, 0);

    public void Undo()
    {
        palette.Marquee.Restore(undoState);

    }

    public void Redo() => Do();
}
