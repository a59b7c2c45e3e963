namespace SpriteEditor;

/// <summary>
/// The frames of a canvas in play order, each with an ID (hash) unique within the canvas.
/// </summary>
internal class FrameCollection
{
    public event Action<int> EvFrameAdded = a => { };
    public event Action<int> EvFrameRemoved = a => { };
    public event Action<int> EvFrameMoved = a => { };
    public event Action<int> EvFrameNameChanged = a => { };
    public event Action<int> EvFrameIsLinkedChanged = a => { };

    private readonly List<CanvasFrame> frames = new();

    public IReadOnlyList<CanvasFrame> Frames => frames;

    public int Count => frames.Count;

    public int[] GetFrameHashes() => frames.Select(x => x.ID).ToArray();

    public CanvasFrame GetFrame(int hash) => frames.First(x => x.ID == hash);

    public int IndexOf(int hash) => frames.FindIndex(x => x.ID == hash);

    /// <summary>
    /// A frame is linked when another frame shows the same root.
    /// </summary>
    public bool IsLinked(int hash)
    {
        int root = GetFrame(hash).RootLayerID;
        return frames.Count(x => x.RootLayerID == root) > 1;
    }

    /// <summary>
    /// A frame without an ID, or with one in use, gets the lowest free ID.
    /// </summary>
    public void Insert(int index, CanvasFrame frame)
    {
        if (frame.ID == -1 || frames.Any(x => x.ID == frame.ID))
        {
            int id = 0;
            while (frames.Any(x => x.ID == id)) id++;
            frame.ID = id;
        }
        var linked = frames.Where(x => x.RootLayerID == frame.RootLayerID).Select(x => x.ID).ToArray();
        frames.Insert(index, frame);
        EvFrameAdded(frame.ID);
        if (linked.Length == 1)
            EvFrameIsLinkedChanged(linked[0]);
    }

    public void Remove(int hash)
    {
        var frame = GetFrame(hash);
        frames.Remove(frame);
        EvFrameRemoved(hash);
        var linked = frames.Where(x => x.RootLayerID == frame.RootLayerID).Select(x => x.ID).ToArray();
        if (linked.Length == 1)
            EvFrameIsLinkedChanged(linked[0]);
    }

    public void Move(int hash, int index)
    {
        var frame = GetFrame(hash);
        frames.Remove(frame);
        frames.Insert(Math.Min(index, frames.Count), frame);
        EvFrameMoved(hash);
    }

    public void SetName(int hash, string name)
    {
        var frame = GetFrame(hash);
        if (frame.Name == name) return;
        frame.Name = name;
        EvFrameNameChanged(hash);
    }
}
