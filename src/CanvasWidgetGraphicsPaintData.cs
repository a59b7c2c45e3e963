/*
 * Base for widget paint data bound to a slot and a camera. SetSources calls Start and then Update;
 * each camera update calls Update and raises EvUpdated; RemoveSources calls End and unhooks the
 * camera. Subclasses supply Start, End and Update, and may override OnTick to report changes per
 * tick.
 */
namespace SpriteEditor;

internal abstract class CanvasWidgetGraphicsPaintData : IDisposable
{
    public event Action? EvUpdated;

    private CanvasWidgetGraphicsPaintDataEventArgs? eventArgs;

    public void Dispose()
    {
        RemoveSources();
    }

    public void SetSources(ReadOnlyCanvasSlot slot, ICanvasBoardCamera camera)
    {
        // Rebinding ends the previous binding first, so the old camera stops triggering refreshes.
        if (eventArgs != null)
        {
            RemoveSources();
        }

        camera.EvUpdated += onBaseUpdated;
        eventArgs = new CanvasWidgetGraphicsPaintDataEventArgs(slot, camera);
        Start(eventArgs);
        // The initial Update does not raise EvUpdated; only later refreshes do.
        Update(eventArgs);
    }

    public void RemoveSources()
    {
        if (eventArgs != null)
        {
            End(eventArgs);
            eventArgs.Camera.EvUpdated -= onBaseUpdated;
            eventArgs = null;
        }
    }

    public bool Tick(float delta)
    {
        // Unbound data never ticks and reports no change.
        if (eventArgs != null)
        {
            return OnTick(delta, eventArgs);
        }
        return false;
    }

    protected abstract void Start(CanvasWidgetGraphicsPaintDataEventArgs e);

    protected abstract void End(CanvasWidgetGraphicsPaintDataEventArgs e);

    protected void Refresh()
    {
        // Refresh is ignored while no sources are bound.
        if (eventArgs != null)
        {
            Update(eventArgs);
            EvUpdated?.Invoke();
        }
    }

    protected abstract void Update(CanvasWidgetGraphicsPaintDataEventArgs e);

    protected virtual bool OnTick(float delta, CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        return false;
    }

    private void onBaseUpdated()
    {
        Refresh();
    }
}
