/*
 * Keeps a group's canvases in order, rejecting duplicates and reporting each insertion and removal
 * with the canvas and its index. Lookups work either by canvas reference or by canvas ID.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupCanvasList
{
    public ICanvas this[int index] => this.list[index];
    public int Count => this.list.Count;

    public event EventCanvas<int> EvAdded = (ICanvas a, int b) => { };
    public event EventCanvas<int> EvRemoved = (ICanvas a, int b) => { };

    private List<ICanvas> list = new();

    /// <summary>
    /// The duplicate check runs first, so a repeated canvas throws before the list or subscribers
    /// see it; an index beyond Count makes List.Insert throw before EvAdded.
    /// </summary>
    public void Insert(int index, ICanvas canvas)
    {
        if (this.list.Contains(canvas)) throw new Exception();
        this.list.Insert(index, canvas);
        this.EvAdded(canvas, index);
    }

    public void Add(ICanvas canvas)
    {
        if (this.list.Contains(canvas)) throw new Exception();
        this.list.Add(canvas);
        this.EvAdded(canvas, this.list.Count - 1);
    }

    public void Remove(ICanvas canvas)
    {
        // The index is taken before removal because afterwards the canvas can no longer be found.
        var id = this.list.IndexOf(canvas);
        this.list.Remove(canvas);
        this.EvRemoved(canvas, id);
    }

    public void Remove(int canvasHash)
    {
        // First throws when no canvas has this ID.
        this.Remove(this.list.First(x => x.ID == canvasHash));
    }

    public bool Contains(ICanvas canvas)
    {
        return this.list.Contains(canvas);
    }

    public bool Contains(int canvasHash)
    {
        return this.list.FirstOrDefault(x => x.ID == canvasHash) != null;
    }

    public int IndexOf(ICanvas canvas)
    {
        return this.list.IndexOf(canvas);
    }

    public int IndexOf(int canvasHash)
    {
        for (var k = 0; k < this.list.Count; k++)
        {
            if (this.list[k].ID == canvasHash) return k;
        }
        return -1;
    }

    public ICanvas[] ToArray()
    {
        return this.list.ToArray();
    }
}
