namespace SpriteEditor;

/// <summary>
/// The left button zooms in and the right button zooms out about the clicked point; no settings
/// are read, so Dispose has nothing to release.
/// </summary>
internal class CanvasHostOperatorToolZoom : ICanvasWidgetOperation
{
    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolZoom(Application.CanvasWidgetArgs args)
    {
        IdleEvent = new CanvasWidgetIdleEventLocationSender(args) { CursorType = GuiCursorType.Zoom };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = new CanvasWidgetDragEventScaling(args) { IsZoomIn = true };
        RightDragEvent = new CanvasWidgetDragEventScaling(args) { IsZoomIn = false };
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Takes every pointer event on the canvas.
    /// </summary>
    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }
}
