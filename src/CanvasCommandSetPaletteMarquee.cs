/*
 * Sets the palette selection mask and location. Init saves the selection state for Undo, or takes
 * over the saved state of a matching previous command. Do and Redo write the same mask and
 * location.
 */
namespace SpriteEditor;

/// <summary>
/// パレットの選択範囲を設定するコマンド
/// Commands with the same non-empty id merge into one undo step.
/// </summary>
internal class CanvasCommandSetPaletteMarquee : ICanvasCommand
{
    private readonly CanvasPalette palette;
    private readonly bool[] mask;
    private readonly int location;
    private readonly string id;
    private (bool[]? mask, int location, bool isFloating, NztkColor[] colors) undoState;

    public CanvasCommandSetPaletteMarquee(CanvasPalette palette, bool[] mask, int location, string id)
    {
        this.palette = palette;
        this.mask = mask.ToArray();
        this.location = location;
        this.id = id;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // When ids match, the earliest saved state is kept and true is returned, so one Undo goes
        // back to before the whole run. An empty id never merges.
        if (prev is CanvasCommandSetPaletteMarquee c && id != "" && id == c.id)
        {
            undoState = c.undoState;
            return true;
        }
        undoState = palette.Marquee.Save();
        return false;
    }

    public void Do() => palette.Marquee.Set(mask, location);

    public void Undo()
    {
        palette.Marquee.Restore(undoState);

    }

    public void Redo() => Do();
}
