/*
 * Turns the canvases of one canvas-edit group into tab-list item records and reports changes
 * through three events. A change to the group's current flag, to its slot, or to the slot canvas's
 * modified flag or file path rebuilds the whole array and raises EvItemsUpdated. Canvas additions
 * and removals in the tab list raise the narrower EvItemAdded and EvItemRemoved instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor;

internal class CanvasEditGroupTabListViewModelItemsInfo
{
    UiStateManagerCanvasEditGroup groupState;

    /// <summary>
    /// Each event starts with an empty handler, so Invoke never meets a null delegate, even when
    /// nothing has subscribed.
    /// </summary>
    public event Action<CanvasEditGroupTabListItemInfo, int> EvItemAdded = (a, b) => { };
    public event Action<int> EvItemRemoved = (a) => { };
    public event Action<CanvasEditGroupTabListItemInfo[]> EvItemsUpdated = (a) => { };

    public CanvasEditGroupTabListViewModelItemsInfo(int hash, ModelProvider models, ServiceProvider services)
    {
        groupState = services.UiStateManager.CanvasEdit.GetGroup(hash);
        groupState.EvIsCurrentChanged += updateItemsInfo;
        groupState.Slot.EvChanged += updateItemsInfo;
        groupState.Slot.EvIsModifiedChanged += updateItemsInfo;
        groupState.Slot.EvFilePathChanged += updateItemsInfo;
        groupState.TabList.EvCanvasAdded += onCanvasAdded;
        groupState.TabList.EvCanvasRemoved += onCanvasRemoved;
    }

    public CanvasEditGroupTabListItemInfo[] GetItemInfoArray()
    {
        return generateItemInfoArray();
    }

    private void updateItemsInfo()
    {
        EvItemsUpdated.Invoke(generateItemInfoArray());
    }

    private void onCanvasAdded(ICanvas canvas, int index)
    {
        EvItemAdded.Invoke(generateItemInfo(canvas), index);
    }

    private void onCanvasRemoved(ICanvas canvas)
    {
        // Only the ID is passed, so listeners must find the item by ID rather than by position.
        EvItemRemoved.Invoke(canvas.ID);
    }

    private CanvasEditGroupTabListItemInfo generateItemInfo(ICanvas canvas)
    {
        // Selected is true only for the group's slot canvas, and IsInCurrentGroup copies the group
        // flag, which is why a change to either rebuilds every item. A modified canvas gets a
        // trailing star, so a.png shows as a.png*.
        return new()
        {
            ID = canvas.ID,
            Text = canvas.FilePath.FileName + (canvas.IsModified ? "*" : ""),
            FullPath = canvas.FilePath.FullPath,
            Selected = canvas == groupState.Canvas,
            IsInCurrentGroup = groupState.IsCurrent,
        };
    }

    private CanvasEditGroupTabListItemInfo[] generateItemInfoArray()
    {
        var items = groupState.TabList.GetAllCanvas();
        var itemsInfo = new List<CanvasEditGroupTabListItemInfo>();
        foreach (var canvas in items)
        {
            itemsInfo.Add(generateItemInfo(canvas));
        }
        return itemsInfo.ToArray();
    }
}
