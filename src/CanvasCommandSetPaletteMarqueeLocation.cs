/*
 * Moves the floating palette colours to a new location. Init saves the selection state, or takes
 * over the saved state of the previous command with the same id. Each step marks all papers for
 * refresh.
 */
namespace SpriteEditor;

/// <summary>
/// 浮いている色を移動するコマンド
/// Commands with the same id merge into one undo step.
/// </summary>
internal class CanvasCommandSetPaletteMarqueeLocation : ICanvasCommand
{
    private readonly CanvasPalette palette;
    private readonly LayerCollection lc;
    private readonly int location;
    private readonly string id;
    private (bool[]? mask, int location, bool isFloating, NztkColor[] colors) undoState;

    public CanvasCommandSetPaletteMarqueeLocation(CanvasPalette palette, LayerCollection lc, int location, string id)
    {
        this.palette = palette;
        this.lc = lc;
        this.location = location;
        this.id = id;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // Unlike CanvasCommandSetPaletteMarquee, there is no check for an empty id, so two
        // location commands with empty ids also merge.
        if (prev is CanvasCommandSetPaletteMarqueeLocation c && id == c.id)
        {
            undoState = c.undoState;
            return true;
        }
        undoState = palette.Marquee.Save();
        return false;
    }

    public void Do()
    {
        palette.Marquee.SetLocation(location);
        lc.ReserveAllPaperRefresh();
    }

    public void Undo()
    {
        palette.Marquee.Restore(undoState);
        lc.ReserveAllPaperRefresh();
    }

    public void Redo() => Do();
}
