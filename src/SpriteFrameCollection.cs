namespace SpriteEditor;

/// <summary>
/// The sprite frames of a canvas in play order. All frames share one Size; each has an ID that is
/// unique within the canvas.
/// </summary>
internal class SpriteFrameCollection
{
    public event Action<int, int> EvAdded = (a, b) => { };
    public event Action<int, int> EvRemoved = (a, b) => { };
    public event Action EvRearranged = () => { };
    public event Action EvFirstSpriteAdded = () => { };
    public event Action EvEmptied = () => { };

    private readonly List<CanvasSpriteFrame> sprites = new();

    public IReadOnlyList<CanvasSpriteFrame> Sprites => sprites;

    public Size Size { get; private set; }

    public int IndexOf(CanvasSpriteFrame sprite) => sprites.IndexOf(sprite);

    public int IndexOfID(int id) => sprites.FindIndex(x => x.ID == id);

    /// <summary>
    /// Sets the frame size and the first frame; the collection must be empty.
    /// </summary>
    public void SetFirst(Size size, CanvasSpriteFrame sprite)
    {
        Size = size;
        Insert(0, sprite);
        EvFirstSpriteAdded();
    }

    /// <summary>
    /// A sprite without an ID, or with one in use, gets the lowest free ID.
    /// </summary>
    public void Insert(int index, CanvasSpriteFrame sprite)
    {
        if (sprite.ID == -1 || sprites.Any(x => x.ID == sprite.ID))
        {
            int id = 0;
            while (sprites.Any(x => x.ID == id)) id++;
            sprite.ID = id;
        }
        sprites.Insert(index, sprite);
        EvAdded(sprite.ID, index);
    }

    public void Remove(CanvasSpriteFrame sprite)
    {
        int index = sprites.IndexOf(sprite);
        if (index == -1) return;
        sprites.RemoveAt(index);
        EvRemoved(sprite.ID, index);
        if (sprites.Count == 0)
        {
            Size = Size.Empty;
            EvEmptied();
        }
    }

    /// <summary>
    /// Puts the frames in the given order; it must hold the same frames.
    /// </summary>
    public void Rearrange(CanvasSpriteFrame[] order)
    {
        sprites.Clear();
        sprites.AddRange(order);
        EvRearranged();
    }
}
