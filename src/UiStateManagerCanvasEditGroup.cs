/*
 * Wraps one UiStateCanvasEditGroup and builds its workspace, tab-list and mode sub-managers over
 * the same group state. It relays the group's mode and key events, along with the state's
 * current-group changes, as its own events. isCurrent is a cached flag that only
 * onCanvasEditCurrentGroupChanged updates, so it reads false until the state first reports a
 * current-group change.
 */
using System;

namespace SpriteEditor;

class UiStateManagerCanvasEditGroup
{
    public bool IsCurrent => isCurrent;

    public ReadOnlyCanvasSlot Slot => 
        uiStateGroup.Slot;

    public ICanvas Canvas => 
        uiStateGroup.Slot.Canvas;

    public readonly UiStateManagerCanvasEditGroupWorkspace Workspace;
    public readonly UiStateManagerCanvasEditGroupTabList TabList;
    public readonly UiStateManagerCanvasEditGroupModeManager Modes;



    public int Hash => uiStateGroup.ID;
    public UiStateCanvasEditGroupModeType Mode => 
        uiStateGroup.Mode.Value;


    public event Action EvRequestToShowMarqueeMenu = delegate{};
    public event Action EvModeChanged = delegate{};
    public event Action EvIsCurrentChanged = delegate{};
    public event Action<EditorKeyEventArgs> EvKeyDown = delegate{};
    public event Action<EditorKeyEventArgs> EvKeyUp = delegate{};


    private bool isCurrent;
    private UiState uiState;
    private UiStateCanvasEditGroup uiStateGroup;


    public UiStateManagerCanvasEditGroup(
        ModelProvider models, UiState uiState,
        UiStateCanvasEditGroup uiStateGroup)
    {
        this.uiState = uiState;
        this.uiStateGroup = uiStateGroup;

        Workspace = new UiStateManagerCanvasEditGroupWorkspace(
            uiState, uiStateGroup);

        TabList = new UiStateManagerCanvasEditGroupTabList(
            uiState, uiStateGroup);

        Modes = new UiStateManagerCanvasEditGroupModeManager(
            uiState, uiStateGroup);

        uiState.CanvasEdit.EvCurrentGroupChanged
            += onCanvasEditCurrentGroupChanged;

        uiStateGroup.Mode.EvChanged += 
            () => EvModeChanged.Invoke();

        uiStateGroup.EvKeyDown 
            += (e) => EvKeyDown.Invoke(e);

        uiStateGroup.EvKeyUp 
            += (e) => EvKeyUp.Invoke(e);
    }



    // EVENTS

    public void RequestToShowMarqueeMenu()
    {
        // Only raises the event; no state is changed here.
        EvRequestToShowMarqueeMenu.Invoke();
    }


    private void onCanvasEditCurrentGroupChanged()
    {
        // Compares object identity, so a different group object with the same ID does not count as
        // current.
        var value = object.ReferenceEquals(
            uiState.CanvasEdit.Current, uiStateGroup);

        // The event fires only on a real transition, not on every current-group change anywhere in
        // the editor.
        if (value != isCurrent)
        {
            isCurrent = value;
            EvIsCurrentChanged.Invoke();
        }
    }




}
