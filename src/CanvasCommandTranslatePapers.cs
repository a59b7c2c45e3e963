namespace SpriteEditor;

/// <summary>
/// 選択中の絵レイヤを平行移動するコマンド
/// Moves the base of every selected paper by movement. Commands with the same id add up into one
/// undo step that returns the papers to where the run started.
/// </summary>
internal class CanvasCommandTranslatePapers : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private Point movement;
    private readonly string id;
    private Dictionary<int, Point> undoLocations = new();

    public CanvasCommandTranslatePapers(CanvasModels models, Point movement, string id)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        this.movement = movement;
        this.id = id;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        if (prev is CanvasCommandTranslatePapers c && id == c.id)
        {
            undoLocations = c.undoLocations;
            movement = new Point(c.movement.X + movement.X, c.movement.Y + movement.Y);
            return true;
        }
        undoLocations = new Dictionary<int, Point>();
        if (ls.CurrentRoot != null)
        {
            foreach (int i in ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true).Where(lc.ContainsPaperLayer))
                undoLocations[i] = lc.GetPaperLayer(i).BaseImage.Location;
        }
        return false;
    }

    public void Do()
    {
        foreach (var pair in undoLocations)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            paper.BaseImage.SetLocation(new Point(pair.Value.X + movement.X, pair.Value.Y + movement.Y));
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        foreach (var pair in undoLocations)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            paper.BaseImage.SetLocation(pair.Value);
            paper.ReserveRefresh();
        }
    }

    public void Redo() => Do();
}
