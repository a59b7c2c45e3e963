namespace SpriteEditor;

/// <summary>
/// マーキーに浮いている画素を手放すコマンド
/// The floating pixels of every paper are dropped (a landing command writes them first when they
/// should stay). Undoing floats them again where they were.
/// </summary>
internal class CanvasCommandDetachMarquee : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly Dictionary<int, (GLTexture8 texture, Point location)> detached = new();

    public CanvasCommandDetachMarquee(CanvasModels models)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
    }

    public void Dispose()
    {
        foreach (var d in detached.Values) d.texture.Dispose();
        detached.Clear();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        if (ls.CurrentRoot == null) return;
        foreach (int id in ls.CurrentRoot.GetMarqueeAttachedLayers())
        {
            var paper = lc.GetPaperLayer(id);
            var loc = paper.MarqueeImage.Location;
            var tex = paper.MarqueeImage.Detach();
            if (tex != null) detached[id] = (tex, loc);
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        foreach (var pair in detached)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            paper.MarqueeImage.Attach(pair.Value.texture, pair.Value.location);
            paper.ReserveRefresh();
        }
        detached.Clear();
    }

    public void Redo() => Do();
}
