/*
 * Handles input for moving the current marquee selection. Left drag and the key handler each
 * translate it, and both report through the single EvTranslated event, while middle drag scrolls
 * and the wheel scales. IsCollided limits this operation to points inside the marquee, and only
 * when neither Shift nor Alt is held.
 */
namespace SpriteEditor;

internal class CanvasWidgetMarqueeTransformOperation : ICanvasWidgetOperation
{
    private CanvasWidgetDragEventTranslateMarqueeVirtual left;
    private CanvasWidgetKeyEventMarqueeVirtual key;

    public event Action<Point>? EvTranslated;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasWidgetMarqueeTransformOperation(Application.CanvasWidgetArgs args)
    {
        left = new(args);
        left.EvTranslated += onTranslated;
        key = new(args);
        key.EvTranslated += onTranslated;
        IdleEvent = new CanvasWidgetIdleEventLocationSender(args) { CursorType = GuiCursorType.SizeAll };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = left;
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
        KeyEvent = key;
    }

    public void Dispose()
    {
        left.EvTranslated -= onTranslated;
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        // With no canvas open there is no marquee to test against, so no point collides.
        if (args.Canvas == null)
            return false;
        // Holding Shift or Alt turns collision off even inside the marquee. For example, a press
        // on a marquee pixel with Alt held returns false.
        if (args.IsShiftPressed)
            return false;
        if (args.IsAltPressed)
            return false;
        return args.Canvas.Marquee.Contains(args.CanvasPx);
    }

    private void onTranslated(Point movement)
    {
        EvTranslated?.Invoke(movement);
    }
}
