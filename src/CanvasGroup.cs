/*
 * Keeps the ordered canvas list of one tab group, together with the slot holding the group's
 * current canvas and the board that draws that slot. Removing a canvas moves the slot to a
 * remaining canvas or empties it. The last removal raises EvCanvasEmptied so the owner can drop
 * the group.
 */
namespace SpriteEditor;

internal class CanvasGroup : IDisposable
{
    public readonly CanvasGroupId Id;

    public event Action<CanvasGroup>? EvCanvasEmptied;

    public ReadOnlyCanvasSlot Slot => slot;

    public IReadOnlyList<ICanvas> CanvasList => canvasList;

    public CanvasBoard Board;

    private List<ICanvas> canvasList = new();
    private CanvasSlot slot = new();

    public CanvasGroup(CanvasGroupId id)
    {
        Id = id;
        Board = new CanvasBoard(slot);
    }

    public void Dispose()
    {
        Board.Dispose();
    }

    public void Insert(int index, ICanvas canvas)
    {
        canvasList.Insert(index, canvas);
    }

    public void Add(ICanvas canvas)
    {
        canvasList.Add(canvas);
    }

    public void Remove(CanvasId canvasId)
    {
        var beforeIndex = canvasList.FindIndex(x => x.Id == canvasId);

        // An id not in the list makes FindIndex return -1, and RemoveAt then throws
        // ArgumentOutOfRangeException.
        canvasList.RemoveAt(beforeIndex);

        if (canvasList.Count > 0)
        {
            // The slot moves to a remaining canvas, chosen with Nztk.Min from the removed position
            // and the new last index.
            slot.Set(canvasList[Nztk.Min(beforeIndex, canvasList.Count - 1)]);
        }
        else
        {
            slot.Remove();
        }

        // Raised after the slot is cleared, so listeners see an empty slot.
        if (canvasList.Count == 0)
        {
            EvCanvasEmptied?.Invoke(this);
        }
    }

    public void Move(CanvasId canvasId, int toIndex)
    {
        var beforeIndex = canvasList.FindIndex(x => x.Id == canvasId);
        var canvas = canvasList[beforeIndex];
        canvasList.RemoveAt(beforeIndex);

        // toIndex is a position in the list as it was before removal, so positions after the
        // removed canvas shift down by one. Example: in [A,B,C,D], moving A to 3 (before D)
        // removes A to give [B,C,D], lowers toIndex to 2, and gives [B,C,A,D].
        if (toIndex > beforeIndex)
        {
            toIndex--;
        }
        canvasList.Insert(toIndex, canvas);
    }

    public void SetCurrent(CanvasId canvasId)
    {
        // First throws InvalidOperationException when the canvas is not in this group.
        slot.Set(canvasList.First(x => x.Id == canvasId));
    }

    public bool ContainsCanvas(CanvasId canvasId)
    {
        return canvasList.Any(x => x.Id == canvasId);
    }

    public int IndexOf(ICanvas canvas)
    {
        return canvasList.IndexOf(canvas);
    }
}
