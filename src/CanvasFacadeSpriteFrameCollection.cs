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
    private readonly CanvasModels models;
    /// <summary>
    /// Thumbnails by sprite ID, made when first asked for after each rebuild of the canvas.
    /// </summary>
    private readonly Dictionary<int, GuiImage32> thumbnails = new();

    public CanvasFacadeSpriteFrameCollection(ICanvas canvas, CanvasModels models)
    {
        sfc = models.SpriteFrameCollection;
        this.models = models;
        sfc.EvFirstSpriteAdded += () => EvFirstSpriteAdded();
        sfc.EvEmptied += () => EvEmptied();
        sfc.EvAdded += (id, i) => EvAdded(id, i);
        sfc.EvRemoved += (id, i) => EvRemoved(id, i);
        sfc.EvRearranged += () => EvRearranged();
        // Thumbnails are cut from the frames' roots, so they change whenever the canvas is rebuilt.
        canvas.EvRefreshed += c => { clearThumbnails(); EvThumbnailsRefreshed(); };
        models.Settings.EvChanged += () => { clearThumbnails(); EvThumbnailsResized(); };
    }

    public int Count => sfc.Sprites.Count;
    public Size Size => sfc.Size;
    public int[] GetSpriteIDs() => sfc.Sprites.Select(x => x.ID).ToArray();
    public int GetSpriteIdByIndex(int index) => sfc.Sprites[index].ID;
    public Rectangle GetSpriteRectByIndex(int index) => new Rectangle(sfc.Sprites[index].Location, sfc.Size);
    public Point GetSpriteLocationByID(int id) => sfc.Sprites[sfc.IndexOfID(id)].Location;
    public int GetSpriteBindingRootLayerIdByIndex(int index) => sfc.Sprites[index].RootLayerID;
    public int GetSpriteBindingRootLayerIdByID(int id) => sfc.Sprites[sfc.IndexOfID(id)].RootLayerID;

    /// <summary>
    /// The sprite's part of its root, fitted into the thumbnail size with its proportions kept.
    /// </summary>
    public IReadOnlyGuiImage32 GetSpriteThumbnailByIndex(int index)
    {
        var sprite = sfc.Sprites[index];
        if (thumbnails.TryGetValue(sprite.ID, out var cached)) return cached;

        var lc = models.LayerCollection;
        int rootID = lc.ContainsRootLayer(sprite.RootLayerID) ? sprite.RootLayerID : models.LayerSelector.CurrentRoot?.Hash ?? -1;
        var size = models.Settings.SpriteThumbnailSize;
        using var texture = new GLTexture32(size);
        if (rootID != -1 && sfc.Size.Width > 0 && sfc.Size.Height > 0)
        {
            float scale = Math.Min((float)size.Width / sfc.Size.Width, (float)size.Height / sfc.Size.Height);
            int w = Math.Max(1, (int)(sfc.Size.Width * scale));
            int h = Math.Max(1, (int)(sfc.Size.Height * scale));
            var dist = new Rectangle((size.Width - w) / 2, (size.Height - h) / 2, w, h);
            GLPaint.SaveTarget("_canvas_sprite_thumbnail");
            GLPaint.SetTarget32(texture);
            GLPaint.Clear32();
            GLPaint.DrawTexture32To32(lc.GetViewTexture(rootID), dist, new RectangleF(sprite.Location, sfc.Size));
            GLPaint.RestoreTarget("_canvas_sprite_thumbnail");
        }
        var image = new GuiImage32(texture);
        thumbnails[sprite.ID] = image;
        return image;
    }

    /// <summary>
    /// Old thumbnails are only forgotten, not disposed: views may still show them until they ask
    /// for the new ones.
    /// </summary>
    private void clearThumbnails()
    {
        thumbnails.Clear();
    }
}
