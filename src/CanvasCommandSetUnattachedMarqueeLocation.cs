/*
 * Moves only the marquee position; the mask is not touched. Init saves the starting location, or
 * takes it from the previous command with the same id.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーの枠だけを移動するコマンド
/// Commands with the same id are merged into one undo step by Init.
/// </summary>
internal class CanvasCommandSetUnattachedMarqueeLocation : ICanvasCommand
{
    private readonly CanvasMarquee marquee;
    private readonly Point location;
    private Point undoLocation;
    private readonly string id;

    public CanvasCommandSetUnattachedMarqueeLocation(CanvasModels models, Point location, string id)
    {
        marquee = models.Marquee;
        this.location = location;
        this.id = id;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // There is no check for an empty id here, so matching empty ids also merge.
        if (prev is CanvasCommandSetUnattachedMarqueeLocation c && id == c.id)
        {
            // The first command's starting location is carried forward, so Undo of the merged step
            // goes back to before the first move.
            undoLocation = c.undoLocation;
            return true;
        }
        undoLocation = marquee.Location;
        return false;
    }

    public void Do() => marquee.SetLocation(location);

    public void Undo() => marquee.SetLocation(undoLocation);

    public void Redo() => marquee.SetLocation(location);
}
