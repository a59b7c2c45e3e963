
/*
 * Owns the canvas edit groups and tracks which one is current. It re-raises the selector's change
 * and, only for the current group, canvas changes. The two progress flags of every group it
 * creates feed IsAnyGroupOperationInProgress.
 */
namespace SpriteEditor;

internal class UiStateCanvasEdit
{
    public EmittingObject<bool> IsAnyGroupOperationInProgress;

    public EmittingObject<bool> CanChangeCurrentGroup;

    /// <summary>
    /// Null before the first SetCurrent and after ClearCurrent, despite the non-nullable type.
    /// </summary>
    public UiStateCanvasEditGroup Current => this.selector.Current;
    public bool IsEmpty => this.Groups.Count == 0;

    public UiStateCanvasEditGroupCollection Groups { get; }
    private UiStateCanvasEditGroupSelector selector { get; }

    public UiStateCanvasEdit()
    {
        this.IsAnyGroupOperationInProgress = new(false);
        this.CanChangeCurrentGroup = new(false);

        this.Groups = new();
        this.selector = new();

        this.selector.EvCurrentChanged += this.onCurrentGroupChanged;
    }

    /// <summary>
    /// Takes the lowest unused ID and wires the group's canvas and progress events here; a group
    /// added to Groups directly would not be tracked.
    /// </summary>
    public UiStateCanvasEditGroup CreateGroup()
    {
        var value = new UiStateCanvasEditGroup(this.Groups.GetEmptyHash());
        value.EvCurrentCanvasChanged += this.onGroupCurrentCanvasChanged;
        value.Workspace.IsOperationInProgress.EvChanged += this.onGroupIsOperationInProgressChanged;
        value.TabList.IsOperationInProgress.EvChanged += this.onGroupIsOperationInProgressChanged;
        this.Groups.Add(value);
        return value;
    }

    /// <summary>
    /// Groups.Get throws if no group has this ID; selecting the group that is already current
    /// raises nothing.
    /// </summary>
    public void SetCurrent(int groupHash)
    {
        this.selector.Set(this.Groups.Get(groupHash));
    }

    public void ClearCurrent()
    {
        this.selector.Clear();
    }

    private void onCurrentGroupChanged()
    {
        this.EvCurrentGroupChanged();
    }

    private void onGroupCurrentCanvasChanged(UiStateCanvasEditGroup group)
    {
        if (group == this.Current)
        {
            this.EvCurrentGroupCurrentCanvasChanged();
        }   
    }

    /// <summary>
    /// ORs both flags of every group; for example, one busy tab list among otherwise idle groups
    /// makes the result true.
    /// </summary>
    private void onGroupIsOperationInProgressChanged()
    {
        var value = false;
        foreach (var i in this.Groups.ToArray())
        {
            value |= i.Workspace.IsOperationInProgress.Value;
            value |= i.TabList.IsOperationInProgress.Value;
        }
        this.IsAnyGroupOperationInProgress.Value = value;
    }

    public event Action EvCurrentGroupChanged = () => { };
    public event Action EvCurrentGroupCurrentCanvasChanged = () => { };
}
