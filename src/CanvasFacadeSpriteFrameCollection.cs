namespace SpriteEditor;

/// <summary>
/// The sprite frames as the views see them; changes go through Cmd.SpriteFrames.
/// </summary>
internal class CanvasFacadeSpriteFrameCollection
{
    public event Action EvFirstSpriteAdded = () => { };
    public event Action EvEmptied = () => { };
    public event Action<int, int> EvAdded = (a, b) => { };
    public event Action<int, int> EvRemoved = (a, b) => { };
    public event Action EvRearranged = () => { };
    public event Action EvThumbnailsRefreshed = () => { };
    public event Action EvThumbnailsResized = () => { };

    private readonly SpriteFrameCollection sfc;

    public CanvasFacadeSpriteFrameCollection(ICanvas canvas, CanvasModels models)
    {
        sfc = models.SpriteFrameCollection;
        sfc.EvFirstSpriteAdded += () => EvFirstSpriteAdded();
        sfc.EvEmptied += () => EvEmptied();
        sfc.EvAdded += (id, i) => EvAdded(id, i);
        sfc.EvRemoved += (id, i) => EvRemoved(id, i);
        sfc.EvRearranged += () => EvRearranged();
        sfc.EvThumbnailsResized += () => EvThumbnailsResized();
        // Thumbnails are cut from the frames' roots, so they change whenever the canvas is rebuilt.
        canvas.EvRefreshed += c => EvThumbnailsRefreshed();
        models.Settings.EvChanged += () => EvThumbnailsResized();
    }

    public int Count => sfc.Sprites.Count;
    public Size Size => sfc.Size;
    public int[] GetSpriteIDs() => sfc.Sprites.Select(x => x.ID).ToArray();
    public int GetSpriteIdByIndex(int index) => sfc.Sprites[index].ID;
    public Rectangle GetSpriteRectByIndex(int index) => new Rectangle(sfc.Sprites[index].Location, sfc.Size);
    public Point GetSpriteLocationByID(int id) => sfc.Sprites[sfc.IndexOfID(id)].Location;
    public int GetSpriteBindingRootLayerIdByIndex(int index) => sfc.Sprites[index].RootLayerID;
    public int GetSpriteBindingRootLayerIdByID(int id) => sfc.Sprites[sfc.IndexOfID(id)].RootLayerID;
}
