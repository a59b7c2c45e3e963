/*
 * Provides a per-group workspace view. It reads the enabled flag, panel size and cursor type from
 * the group state, writes the panel size, cursor and operation flag back, and owns the Scroll
 * sub-manager. It also recomputes the canvas's ViewPositionLimits whenever the slot, view
 * position, view scale or panel size changes.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

class UiStateManagerCanvasEditGroupWorkspace
{
    public readonly UiStateManagerCanvasEditGroupWorkspaceScroll Scroll;

    public bool Enabled => uiStateGroup.Workspace.Enabled.Value;
    public Size PanelSize => uiStateGroup.Workspace.PanelSize.Value;
    public GuiCursorType CursorType => uiStateGroup.Workspace.Cursor.Type.Value;

    public event Action EvEnabledChanged = delegate{};
    public event Action EvPanelSizeChanged = delegate{};
    public event Action EvCursorTypeChanged = delegate{};


    private UiState uiState;
    private UiStateCanvasEditGroup uiStateGroup;

    public UiStateManagerCanvasEditGroupWorkspace(
        UiState uiState, 
        UiStateCanvasEditGroup uiStateGroup)
    {
        this.uiState = uiState;
        this.uiStateGroup = uiStateGroup;

        Scroll = new UiStateManagerCanvasEditGroupWorkspaceScroll(uiStateGroup);


        uiStateGroup.Workspace.Enabled.     EvChanged += () => EvEnabledChanged.Invoke();
        uiStateGroup.Workspace.PanelSize.   EvChanged += () => EvPanelSizeChanged.Invoke();
        uiStateGroup.Workspace.Cursor.Type. EvChanged += () => EvCursorTypeChanged.Invoke();


        uiStateGroup.Slot.EvChanged         += setViewPositionLimits;
        uiStateGroup.Slot.EvViewPositionChanged += setViewPositionLimits;
        uiStateGroup.Slot.EvViewScaleChanged    += setViewPositionLimits;
        uiStateGroup.Workspace.PanelSize.EvChanged += setViewPositionLimits;
    }


    public void SetPanelSize(Size panelSize)
    {
        uiStateGroup.Workspace.PanelSize.Value = panelSize;
    }

    public void StartOperation()
    {
        // Scroll subscribes to this flag and stops auto-scroll on any change, so both
        // StartOperation and EndOperation end an auto-scroll.
        uiStateGroup.Workspace.IsOperationInProgress.Value = true;
    }

    public void EndOperation()
    {
        uiStateGroup.Workspace.IsOperationInProgress.Value = false;
    }


    public void SetCursor(GuiCursorType type)
    {
        uiStateGroup.Workspace.Cursor.Type.Value = type;
    }


    
    // INTERNAL EVENTS 
    private void setViewPositionLimits()
    {
        // With an empty slot the limits are left untouched.
        if (uiStateGroup.Canvas == null) return;

        var canvas = uiStateGroup.Canvas; 
        int panelW = uiStateGroup.Workspace.PanelSize.Value.Width;
        int panelH = uiStateGroup.Workspace.PanelSize.Value.Height;
        // These are the canvas's on-screen size, in panel pixels, at the current scale.
        float w = canvas.Size.Width * canvas.ViewScale;
        float h = canvas.Size.Height * canvas.ViewScale;

        // The limit stays at 0 unless half the panel is wider than the scaled canvas, in which
        // case it extends below 0 in canvas units. For example, a 100x50 canvas at scale 2 in an
        // 800x200 panel gives w=200 and 800/2/200=2, so left=-(2-1)*100=-100 and right=200.
        // Vertically, h=100 and 200/2/100=1, so top=0 and bottom=50.
        float left = MathF.Min(0, -(panelW / 2f / w  - 1f) * canvas.Size.Width);
        float right = canvas.Size.Width - left;

        float top = MathF.Min(0, -(panelH / 2f / h - 1f) * canvas.Size.Height);
        float bottom = canvas.Size.Height - top;


        canvas.ViewPositionLimits = new PointLimitsF(left,top,right,bottom);
    }
}
