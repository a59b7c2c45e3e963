/*
 * Gathers the visible graphics of canvas widgets for painting and advances their paint data each
 * tick. Widgets added to the collection receive the slot and camera as paint sources, and their
 * graphics update events are forwarded as this class's EvUpdated; removal undoes both.
 */
using System;
using System.Linq;

namespace SpriteEditor.Domain.CanvasBoard;

internal class CanvasBoardGraphics
{
    private ReadOnlyCanvasSlot slot;
    private CanvasWidgetCollection collection;
    private ICanvasBoardCamera camera;

    public event Action? EvUpdated;

    public CanvasBoardGraphics(ReadOnlyCanvasSlot slot, CanvasWidgetCollection collection, ICanvasBoardCamera camera)
    {
        this.slot = slot;
        this.collection = collection;
        this.camera = camera;

        collection.EvGraphicWidgetAdded += onWidgetAdded;
        collection.EvGraphicWidgetRemoved += onWidgetRemoved;
    }

    /// <summary>
    /// Keeps the collection's bottom-up order and skips graphics whose Visible is false.
    /// </summary>
    public CanvasBoardGraphicsData GetData()
    {
        return new CanvasBoardGraphicsData
        (
            collection.GetGraphicWidgetArrayBottomUp()
            .Where(x => x.Graphics.Visible)
            .Select(x => x.Graphics)
            .ToArray()
        );
    }

    /// <summary>
    /// Ticks every widget's paint data, hidden ones included, and raises EvUpdated at most once per
    /// call if any tick reported a change.
    /// </summary>
    public void Tick(float delta)
    {
        bool updated = false;
        foreach (ICanvasGraphicalWidget widget in collection.GetGraphicWidgetArrayBottomUp())
        {
            if (widget.Graphics.PaintData.Tick(delta))
            {
                updated = true;
            }
        }
        if (updated)
        {
            EvUpdated?.Invoke();
        }
    }

    private void onWidgetAdded(ICanvasGraphicalWidget widget)
    {
        widget.Graphics.PaintData.SetSources(slot, camera);
        widget.Graphics.EvUpdated += onWidgetGraphicsUpdated;
    }
    private void onWidgetRemoved(ICanvasGraphicalWidget widget)
    {
        widget.Graphics.PaintData.RemoveSources();
        widget.Graphics.EvUpdated -= onWidgetGraphicsUpdated;
    }

    private void onWidgetGraphicsUpdated()
    {
        this.EvUpdated?.Invoke();
    }
}
