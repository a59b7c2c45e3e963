/*
 * Keeps one UiStateManagerCanvasEditGroup per canvas-edit group in UiState, keyed by group ID.
 * Managers are created and dropped only in response to the state's Groups add and remove events,
 * and each change is re-announced through this class's own events. Commands such as selecting a
 * group or canvas, moving a canvas and key input are forwarded to UiStateOperator rather than
 * changing state here, so the dictionary follows the state only through those events.
 */
using System.Collections.Generic;

namespace SpriteEditor;

class UiStateManagerCanvasEdit 
{
    /// <summary>
    /// Throws KeyNotFoundException if the current group's ID has no manager in the dictionary.
    /// </summary>
    public UiStateManagerCanvasEditGroup CurrentGroup
        => uiStateManagerGroups[uiState.CanvasEdit.Current.ID];
    
    /// <summary>
    /// Raised after EvGroupAdded, and only when the add leaves exactly one manager in the
    /// dictionary.
    /// </summary>
    public event System.Action<UiStateManagerCanvasEditGroup> EvGroupAddedFromEmpty = delegate{};
    public event System.Action<UiStateManagerCanvasEditGroup> EvGroupAdded = delegate{};
    public event System.Action<UiStateManagerCanvasEditGroup> EvGroupRemoved = delegate{};


    private UiState       uiState;
    private UiStateOperator op;
    private ModelProvider models;

    private Dictionary<int,UiStateManagerCanvasEditGroup> 
        uiStateManagerGroups = new Dictionary<int,UiStateManagerCanvasEditGroup>();


    public UiStateManagerCanvasEdit(
        UiState uiState,
        UiStateOperator op,
        ModelProvider models)
    {
        this.uiState = uiState;
        this.op = op;
        this.models = models;

        uiState.CanvasEdit.Groups.EvAdded += onCanvasEditGroupAdded;
        uiState.CanvasEdit.Groups.EvRemoved += onCanvasEditGroupRemoved;
    }

    public UiStateManagerCanvasEditGroup GetGroup(int hash)
        => uiStateManagerGroups[hash];


    public void SetCurrentGroup(int groupID)
    {
        op.CanvasEdit.SetCurrentGroup(groupID);
    }


    public void SetCurrentCanvas(int canvasID)
    {
        // The owning group is found by the canvas hash, and it is made current before the canvas
        // inside it, so both selections agree.
        UiStateCanvasEditGroup targetGroup = 
            uiState.CanvasEdit.Groups.GetByCanvasHash(canvasID); 

        op.CanvasEdit.SetCurrentGroup(targetGroup.ID);
        op.CanvasEdit.SetCurrentCanvasInGroup(canvasID);
    }


    public void MoveCanvas(
        int canvasID, 
        int groupID, 
        int index)
    {
        var canvas = uiState.CanvasCollection.Get(canvasID);
        op.CanvasEdit.MoveCanvas(groupID, index, canvas);

        // After the move, the target group and the moved canvas both become current.
        op.CanvasEdit.SetCurrentGroup(groupID);
        op.CanvasEdit.SetCurrentCanvasInGroup(canvasID);
    }


    public UiStateManagerCanvasEditGroup MoveCanvasToNewGroup(int canvasHash)
    {
        var canvas = uiState.CanvasCollection.Get(canvasHash);
        var currentGroup = 
            uiState.CanvasEdit.Groups.GetByCanvasHash(canvasHash);

        var newGroup = uiState.CanvasEdit.CreateGroup();

        op.CanvasEdit.RemoveCanvasFromList(currentGroup.ID, canvas);
        op.CanvasEdit.AddCanvasToList(newGroup.ID, canvas);
        op.CanvasEdit.SetCurrentGroup(newGroup.ID);
        op.CanvasEdit.SetCurrentCanvasInGroup(canvasHash);

        // Succeeds only if a manager for the new ID was added through onCanvasEditGroupAdded by
        // the time this line runs; otherwise the indexer throws KeyNotFoundException.
        return uiStateManagerGroups[newGroup.ID];
    }


    public void KeyDown(EditorKeyEventArgs e)
    {
        op.CanvasEdit.KeyDown(e);
    }

    public void KeyUp(EditorKeyEventArgs e)
    {
        op.CanvasEdit.KeyUp(e);
    }


    private void onCanvasEditGroupAdded
        (UiStateCanvasEditGroup group)
    {
        var manager = new 
            UiStateManagerCanvasEditGroup(models, uiState, group);

        // Dictionary.Add throws ArgumentException if a group with the same ID is announced twice.
        uiStateManagerGroups.Add(group.ID, manager);
        EvGroupAdded.Invoke(manager);

        // For example, when the first group appears, Count becomes 1 and both events fire. If
        // every group is removed and one is added again, EvGroupAddedFromEmpty fires again.
        if (uiStateManagerGroups.Count == 1)
        {
            EvGroupAddedFromEmpty.Invoke(manager);
        }
    }

    private void onCanvasEditGroupRemoved
        (UiStateCanvasEditGroup group)
    {
        // Throws KeyNotFoundException for a group that was never announced as added.
        var manager = uiStateManagerGroups[group.ID];

        uiStateManagerGroups.Remove(group.ID);
        EvGroupRemoved.Invoke(manager);
    }
}
