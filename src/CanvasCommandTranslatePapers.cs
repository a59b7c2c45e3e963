namespace SpriteEditor;

/// <summary>
/// 選択中の絵レイヤを平行移動するコマンド
/// Redraws the base of every selected paper, moved by movement, on a canvas-sized texture at the
/// canvas origin, as the commands that write to a base expect. Commands with the same id on the same
/// papers add up into one undo step that puts back the pixels from before the run.
/// </summary>
internal class CanvasCommandTranslatePapers : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private Point movement;
    private readonly string id;
    private readonly Size size;
    private Dictionary<int, (GLTexture8 texture, Point location)> undoImages = new();

    public CanvasCommandTranslatePapers(CanvasModels models, Point movement, string id)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        this.movement = movement;
        this.id = id;
        size = models.State.Size;
    }

    public void Dispose()
    {
        foreach (var i in undoImages.Values) i.texture.Dispose();
    }

    public bool Init(ICanvasCommand prev)
    {
        var layers = ls.CurrentRoot?.GetCheckedLayerHashesIncludingInCheckedFolders(true).Where(lc.ContainsPaperLayer).ToArray() ?? [];
        if (prev is CanvasCommandTranslatePapers c && id == c.id && c.undoImages.Keys.ToHashSet().SetEquals(layers))
        {
            undoImages = c.undoImages;
            c.undoImages = new();
            movement = new Point(c.movement.X + movement.X, c.movement.Y + movement.Y);
            return true;
        }
        undoImages = new();
        foreach (int i in layers)
        {
            var b = lc.GetPaperLayer(i).BaseImage;
            undoImages[i] = (b.Texture.Clone(), b.Location);
        }
        return false;
    }

    public void Do()
    {
        foreach (var pair in undoImages)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            var tex = new GLTexture8(size);
            GLPaint.SaveTarget("_canvas_command");
            GLPaint.SetTarget8(tex);
            GLPaint.CopyTexture8To8(pair.Value.texture, pair.Value.location.X + movement.X, pair.Value.location.Y + movement.Y);
            GLPaint.RestoreTarget("_canvas_command");
            paper.BaseImage.SwapTexture(tex).Dispose();
            paper.BaseImage.SetLocation(Point.Empty);
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        foreach (var pair in undoImages)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            paper.BaseImage.SwapTexture(pair.Value.texture.Clone()).Dispose();
            paper.BaseImage.SetLocation(pair.Value.location);
            paper.ReserveRefresh();
        }
    }

    public void Redo() => Do();
}
