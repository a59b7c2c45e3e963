/*
 * Configures the hand tool, which only navigates: left, right and middle drag all scroll the view,
 * the wheel scales, and idle hover shows a palm cursor through a location-sending idle handler. It
 * reads no settings, so it subscribes to nothing and Dispose has nothing to release.
 */
namespace SpriteEditor;

internal class CanvasHostOperatorToolHand : ICanvasWidgetOperation
{
    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolHand(Application.CanvasWidgetArgs args)
    {
        IdleEvent = new CanvasWidgetIdleEventLocationSender(args) { CursorType = GuiCursorType.Palm };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = new CanvasWidgetDragEventScroll();
        RightDragEvent = new CanvasWidgetDragEventScroll();
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
    }

    public void Dispose()
    {
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }
}
