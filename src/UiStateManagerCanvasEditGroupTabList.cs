/*
 * Exposes a group's tab-list state. The Enabled flag is read live from the state, and canvas
 * additions and removals on the group's CanvasList are relayed as EvCanvasAdded and
 * EvCanvasRemoved.
 */
using System;

namespace SpriteEditor;

class UiStateManagerCanvasEditGroupTabList
{
    public bool Enabled => uiStateGroup.TabList.Enabled.Value;

    public event Action EvEnabledChanged = delegate{};

    /// <summary>
    /// Passes the insert index along with the canvas so subscribers can place the new tab.
    /// </summary>
    public event Action<ICanvas,int> EvCanvasAdded = delegate {};
    public event Action<ICanvas> EvCanvasRemoved = delegate{};


    private UiState uiState;
    private UiStateCanvasEditGroup uiStateGroup;


    public UiStateManagerCanvasEditGroupTabList(
        UiState uiState, UiStateCanvasEditGroup uiStateGroup)
    {
        this.uiState = uiState;
        this.uiStateGroup = uiStateGroup;

        uiStateGroup.TabList.Enabled.EvChanged += () => EvEnabledChanged.Invoke();
        uiStateGroup.CanvasList.EvAdded += onCanvasListAdded;
        uiStateGroup.CanvasList.EvRemoved += onCanvasListRemoved;
    }


    /// <summary>
    /// Builds an array from the group's CanvasList through ToArray.
    /// </summary>
    public ICanvas[] GetAllCanvas()
        => uiStateGroup.CanvasList.ToArray();



    private void onCanvasListAdded(ICanvas canvas, int index)
    {
        EvCanvasAdded.Invoke(canvas, index);
    }

    private void onCanvasListRemoved(ICanvas canvas, int index)
    {
        // The removal index is dropped, so subscribers must locate the tab by its canvas.
        EvCanvasRemoved.Invoke(canvas);
    }
}
