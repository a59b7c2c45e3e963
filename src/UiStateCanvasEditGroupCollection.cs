/*
 * Maps group IDs to groups, announcing additions and removals, and hands out the smallest ID not
 * yet in use.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupCollection
{
    public int Count => this.groups.Count;

    public event Action<UiStateCanvasEditGroup> EvAdded = (UiStateCanvasEditGroup a) => { };
    public event Action<UiStateCanvasEditGroup> EvRemoved = (UiStateCanvasEditGroup a) => { };

    private Dictionary<int, UiStateCanvasEditGroup> groups = new();

    /// <summary>
    /// Scans upward from 0, so with IDs 0, 1 and 3 present it returns 2; freed IDs get reused.
    /// </summary>
    public int GetEmptyHash()
    {
        for (var k = 0; k < int.MaxValue; k++)
        {
            if (!this.groups.ContainsKey(k))
            {
                return k;
            }
        }
        throw new Exception();
    }

    public void Add(UiStateCanvasEditGroup group)
    {
        // Dictionary.Add throws on an existing ID, so EvAdded fires only for a newly stored group.
        this.groups.Add(group.ID, group);
        this.EvAdded(group);
    }

    public void Remove(int hash)
    {
        var value = this.groups[hash];
        this.groups.Remove(hash);
        this.EvRemoved(value);
    }

    public UiStateCanvasEditGroup Get(int hash)
    {
        return this.groups[hash];
    }

    public UiStateCanvasEditGroup GetByCanvasHash(int canvasHash)
    {
        // Throws if no group holds the canvas.
        return this.groups.First(x => x.Value.CanvasList.Contains(canvasHash)).Value;
    }

    public bool Contains(int hash)
    {
        return this.groups.ContainsKey(hash);
    }

    public UiStateCanvasEditGroup[] ToArray()
    {
        return this.groups.Values.ToArray();
    }
}
