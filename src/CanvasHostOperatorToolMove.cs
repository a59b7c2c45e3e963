/*
 * Configures the move tool: left and right drag each get their own move handler, keys move through
 * a key handler, middle drag scrolls, the wheel scales, and hover shows a size-all cursor. It
 * reads no settings, so it subscribes to nothing and Dispose is empty.
 */
namespace SpriteEditor;

internal class CanvasHostOperatorToolMove : ICanvasWidgetOperation
{
    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolMove(Application.CanvasWidgetArgs args)
    {
        IdleEvent = new CanvasWidgetIdleEventLocationSender(args) { CursorType = GuiCursorType.SizeAll };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = new CanvasHostDragEventMove(args);
        RightDragEvent = new CanvasHostDragEventMove(args);
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
        KeyEvent = new CanvasWidgetKeyEventMove(args);
    }

    public void Dispose()
    {
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }
}
