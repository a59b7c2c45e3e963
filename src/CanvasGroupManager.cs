/*
 * Creates canvas groups under random ids, tracks them and keeps one of them current. It subscribes
 * to the current group's slot so that mainSlot mirrors the canvas shown there, and it rewires
 * those subscriptions whenever the current group changes. When a group reports that its last
 * canvas was removed, the manager unsubscribes, drops and disposes that group and raises
 * EvGroupRemoved. Choosing a replacement current group is left to RefreshCurrent.
 */
namespace SpriteEditor;

internal class CanvasGroupManager
{
    public event Action<CanvasGroupId>? EvGroupAdded;

    public event Action<CanvasGroupId>? EvGroupRemoved;

    public event Action? EvCurrentGroupChanged;

    public ReadOnlyCanvasSlot MainSlot => mainSlot;

    public CanvasGroup? CurrentGroup { get; private set; }

    public int GroupCount => groups.Count;

    private Dictionary<CanvasGroupId, CanvasGroup> groups = new();
    /// <summary>
    /// Follows the current group's slot, so readers see the canvas of whichever group is current.
    /// </summary>
    private CanvasSlot mainSlot = new CanvasSlot();
    private Random rand = new();

    public CanvasGroup CreateGroup()
    {
        if (groups.Count >= int.MaxValue)
        {
            throw new SqException(SqExceptionCode.CanvasGroupsMaximumLimit);
        }

        CanvasGroupId id;
        do
        {
            // Same random-id scheme as the canvas collection: draw until unused.
            id = new CanvasGroupId(rand.Next(0, int.MaxValue));
        } while (groups.ContainsKey(id));

        var group = new CanvasGroup(id);
        group.EvCanvasEmptied += onGroupCanvasEmptied;

        groups.Add(id, group);

        EvGroupAdded?.Invoke(id);

        return groups[id];
    }

    public void SetCurrent(CanvasGroupId groupId)
    {
        // An unknown id throws KeyNotFoundException here. Reselecting the current group returns
        // without touching subscriptions or raising EvCurrentGroupChanged.
        if (CurrentGroup == groups[groupId])
        {
            return;
        }

        // Unsubscribing before subscribing stops the old group's slot events from updating
        // mainSlot.
        removeCurrent();
        setCurrent(groupId);
        if (CurrentGroup!.Slot.Canvas != null)
        {
            mainSlot.Set(CurrentGroup.Slot.Canvas);
        }
        else
        {
            mainSlot.Remove();
        }

        EvCurrentGroupChanged?.Invoke();
    }

    public void RefreshCurrent()
    {
        // With no current group and no groups left, there is nothing to choose.
        if (CurrentGroup == null && groups.Count == 0) { return; }

        // A current group that is still registered stays current; only a removed one gets
        // replaced.
        if (CurrentGroup != null && groups.Any(x => x.Value == CurrentGroup))
        {
            return;
        }

        removeCurrent();
        if (groups.Count > 0)
        {
            // The first key in the dictionary's enumeration order becomes the new current group.
            setCurrent(groups.Keys.ToArray()[0]);
        }

        // Covers both cases, no group left and a group whose slot is empty, by clearing mainSlot.
        if (CurrentGroup != null && CurrentGroup.Slot.Canvas != null)
        {
            mainSlot.Set(CurrentGroup.Slot.Canvas);
        }
        else
        {
            mainSlot.Remove();
        }

        EvCurrentGroupChanged?.Invoke();
    }

    private void setCurrent(CanvasGroupId groupId)
    {
        CurrentGroup = groups[groupId];
        CurrentGroup.Slot.EvChanged += onCurrentGroupCanvasChanged;
        CurrentGroup.Slot.EvEmptied += onCurrentGroupCanvasEmptied;
    }

    private void removeCurrent()
    {
        if (CurrentGroup != null)
        {
            CurrentGroup.Slot.EvChanged -= onCurrentGroupCanvasChanged;
            CurrentGroup.Slot.EvEmptied -= onCurrentGroupCanvasEmptied;
            CurrentGroup = null;
        }
    }

    public CanvasGroup GetGroup(CanvasGroupId id)
    {
        return groups[id];
    }

    public CanvasGroup GetGroupByCanvasId(CanvasId id)
    {
        return groups.Values.First(x => x.ContainsCanvas(id));
    }

    public IReadOnlyDictionary<CanvasGroupId, CanvasGroup> GetGroups()
    {
        return groups;
    }

    private void onCurrentGroupCanvasChanged()
    {
        // Subscribed only on the current group, and only while its slot is set, hence the
        // null-forgiving operators.
        mainSlot.Set(CurrentGroup!.Slot.Canvas!);
    }

    private void onCurrentGroupCanvasEmptied()
    {
        mainSlot.Remove();
    }

    private void onGroupCanvasEmptied(CanvasGroup group)
    {
        // Unsubscribing first means the disposed group can no longer call back.
        group.EvCanvasEmptied -= onGroupCanvasEmptied;

        // The group leaves the dictionary before EvGroupRemoved fires, so a listener that calls
        // RefreshCurrent no longer counts it as a valid current group.
        groups.Remove(group.Id);

        EvGroupRemoved?.Invoke(group.Id);

        group.Dispose();
    }
}
