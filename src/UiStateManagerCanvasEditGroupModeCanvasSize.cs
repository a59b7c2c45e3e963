/*
 * Gives a read-through view of a group's canvas-size mode. Every property reads the group state on
 * each access, and two events relay the state's enabled and values changes unchanged.
 */
using System;

namespace SpriteEditor;

class UiStateManagerCanvasEditGroupModeCanvasSize
{
    public bool Enabled => uiStateGroup.Modes.CanvasSize.Enabled;
    /// <summary>
    /// Edge values are returned exactly as stored in the state, with no range checks here.
    /// </summary>
    public int  Left    => uiStateGroup.Modes.CanvasSize.Left;
    public int  Top     => uiStateGroup.Modes.CanvasSize.Top;
    public int  Right   => uiStateGroup.Modes.CanvasSize.Right;
    public int  Bottom  => uiStateGroup.Modes.CanvasSize.Bottom;


    public event Action EvEnabledChanged = delegate{};
    public event Action EvValuesChanged = delegate{};


    private bool enabled;
    private UiState uiState;
    private UiStateCanvasEditGroup uiStateGroup;


    public UiStateManagerCanvasEditGroupModeCanvasSize(
        UiState uiState,
        UiStateCanvasEditGroup uiStateGroup)
    {
        this.uiState = uiState;
        this.uiStateGroup = uiStateGroup;

        uiStateGroup.Modes.CanvasSize.EvEnabledChanged += () => EvEnabledChanged.Invoke();
        uiStateGroup.Modes.CanvasSize.EvValuesChanged += () => EvValuesChanged.Invoke();
    }


}
