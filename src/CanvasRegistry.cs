/*
 * Entry point for canvas bookkeeping. It joins the flat canvas collection, which owns ids and
 * settings, with the group manager, which owns tab groups and the current-canvas slots, and
 * re-raises the manager's group events. Adding, removing and moving canvases go through here so
 * both sides stay in step, and each operation raises a canvas event with the ids and the position
 * views should use. When the current group is removed because its last canvas left, the registry
 * asks the group manager to pick another current group.
 */
using SpriteEditor.Domain;

namespace SpriteEditor;

internal class CanvasRegistry
{
    public ICanvas? CurrentCanvas => groupManager.MainSlot.Canvas;

    public int GroupCount => groupManager.GroupCount;

    public event Action<CanvasGroupId>? EvGroupAdded;

    public event Action<CanvasGroupId>? EvGroupRemoved;

    public event Action? EvCurrentGroupChanged;

    public event Action<CanvasId, CanvasGroupId, int>? EvCanvasAdded;

    public event Action<CanvasId, CanvasGroupId>? EvCanvasRemoved;

    public event Action<CanvasId, CanvasGroupId, CanvasGroupId, int>? EvCanvasMoved;

    private readonly CanvasCollection collection;

    private readonly CanvasGroupManager groupManager = new();

    public CanvasRegistry(CanvasSettingsProvider settings)
    {
        collection = new CanvasCollection(settings);
        groupManager.EvGroupAdded += onGroupAdded;
        groupManager.EvGroupRemoved += onGroupRemoved;
        groupManager.EvCurrentGroupChanged += onCurrentGroupChanged;
    }

    public void AddCanvas(ICanvas canvas)
    {
        // The collection assigns the id first, and the group calls below rely on canvas.Id.
        collection.Add(canvas);

        // The first canvas, or one added after every group has closed, creates a group and makes
        // it current.
        if (groupManager.CurrentGroup == null)
        {
            var group = groupManager.CreateGroup();
            groupManager.SetCurrent(group.Id);
        }

        groupManager.CurrentGroup!.Add(canvas);

        groupManager.CurrentGroup.SetCurrent(canvas.Id);

        // The last index is the canvas's position, because Add appends.
        EvCanvasAdded?.Invoke(canvas.Id, groupManager.CurrentGroup.Id, groupManager.CurrentGroup.CanvasList.Count - 1);
    }

    public void RemoveCanvas(CanvasId id)
    {
        var group = groupManager.GetGroupByCanvasId(id);
        // Group removal runs first. If it empties the group, the group is removed, EvGroupRemoved
        // fires and a new current group may be picked, all before EvCanvasRemoved is raised for
        // that same group id.
        group.Remove(id);

        collection.Remove(id);

        // アクティブキャンバスへの対応はGroup側に伝達済
        EvCanvasRemoved?.Invoke(id, group.Id);
    }

    public void MoveCanvas(CanvasId canvasId, CanvasGroupId dstGroupId, int dstIndex)
    {
        var srcGroup = groupManager.GetGroupByCanvasId(canvasId);
        if (srcGroup.Id == dstGroupId)
        {
            // Within one group only the order changes; the current group and its slot are left as
            // they are.
            srcGroup.Move(canvasId, dstIndex);
        }
        else
        {
            // The canvas is fetched before the source group drops it. If the source group empties,
            // it is disposed and may briefly give way to another current group, but the SetCurrent
            // below still switches to the destination.
            var canvas = collection.Get(canvasId);
            srcGroup.Remove(canvasId);
            groupManager.GetGroup(dstGroupId).Insert(dstIndex, canvas);

            groupManager.SetCurrent(dstGroupId);

            groupManager.CurrentGroup!.SetCurrent(canvas.Id);
        }

        // A cross-group move inserts at dstIndex too, so views place the picture where the model has it.
        EvCanvasMoved?.Invoke(canvasId, srcGroup.Id, dstGroupId, dstIndex);
    }

    /// <summary>
    /// Creating the group raises EvGroupAdded before the canvas moves; the canvas then becomes the
    /// new group's only member, at index 0.
    /// </summary>
    public void MoveCanvasToNewGroup(CanvasId id)
    {
        var srcGroup = groupManager.GetGroupByCanvasId(id);
        var dstGroup = groupManager.CreateGroup();

        var canvas = collection.Get(id);
        srcGroup.Remove(id);
        dstGroup.Add(canvas);

        groupManager.SetCurrent(dstGroup.Id);

        groupManager.CurrentGroup!.SetCurrent(canvas.Id);

        EvCanvasMoved?.Invoke(id, srcGroup.Id, dstGroup.Id, 0);
    }

    public void SetCurrentGroup(CanvasGroupId groupId)
    {
        groupManager.SetCurrent(groupId);
    }

    public void SetCurrentCanvas(CanvasId canvasId)
    {
        // Throws when no group holds the id, because First finds no match.
        groupManager.SetCurrent(FindGroup(canvasId));

        groupManager.CurrentGroup!.SetCurrent(canvasId);
    }

    public bool ExistsCurrentGroup()
    {
        return groupManager.CurrentGroup != null;
    }

    public ReadOnlyCanvasSlot GetMainCanvasSlot()
    {
        return groupManager.MainSlot;
    }

    public ReadOnlyCanvasSlot GetGroupCanvasSlot(CanvasGroupId id)
    {
        return groupManager.GetGroup(id).Slot;
    }

    public CanvasBoard GetCurrentCanvasBoard()
    {
        return groupManager.CurrentGroup!.Board;
    }

    public CanvasBoard GetCanvasBoard(CanvasGroupId id)
    {
        return groupManager.GetGroup(id).Board;
    }

    public CanvasGroupId GetCurrentGroupId()
    {
        // Empty stands for no current group, so callers need not check for null.
        if (groupManager.CurrentGroup == null)
        {
            return CanvasGroupId.Empty;
        }
        return groupManager.CurrentGroup.Id;
    }

    public CanvasGroupId FindGroup(CanvasId id)
    {
        return groupManager.GetGroupByCanvasId(id).Id;
    }

    public ICanvas GetCanvas(CanvasId canvasId)
    {
        return collection.Get(canvasId);
    }

    public ICanvas[] GetAllCanvas()
    {
        return collection.GetDictionary().Values.ToArray();
    }

    public IReadOnlyList<ICanvas> GetCanvasListByGroupId(CanvasGroupId id)
    {
        return groupManager.GetGroup(id).CanvasList;
    }

    public CanvasId[] GetCanvasIdListByGroupId(CanvasGroupId id)
    {
        return groupManager.GetGroup(id).CanvasList.Select(x => x.Id).ToArray();
    }

    /// <summary>
    /// True when the canvas is shown in any group's slot, not only the current group's.
    /// </summary>
    public bool IsCurrentCanvasInGroup(CanvasId id)
    {
        foreach (var group in groupManager.GetGroups().Values)
        {
            if (group.Slot.Canvas != null && group.Slot.Canvas.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsCurrentGroup(CanvasGroupId id)
    {
        return groupManager.CurrentGroup != null && groupManager.CurrentGroup.Id == id;
    }

    public bool IsCanvasOpen(FilePath path)
    {
        return collection.IsOpen(path);
    }

    private void onGroupAdded(CanvasGroupId id)
    {
        EvGroupAdded?.Invoke(id);
    }

    private void onGroupRemoved(CanvasGroupId id)
    {
        EvGroupRemoved?.Invoke(id);

        // Only removing the current group forces a new choice; other removals leave the current
        // group alone.
        if (groupManager.CurrentGroup != null && groupManager.CurrentGroup.Id == id)
        {
            groupManager.RefreshCurrent();
        }
    }

    private void onCurrentGroupChanged()
    {
        EvCurrentGroupChanged?.Invoke();
    }
}
