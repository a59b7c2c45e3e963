/*
 * Input handling while the pointer is over the current selection. A left drag moves the marquee,
 * and a right drag raises a request to show the marquee menu, which is relayed outward. A middle
 * drag scrolls, the wheel scales, and keys go to a marquee key handler. The operation claims the
 * pointer only when it lies inside the marquee and neither Shift nor Alt is held.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

class CanvasWidgetMarqueeOperation : ICanvasWidgetOperation
{
    public event Action? EvRequestToShowMarqueeMenu;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }

    public ICanvasWidgetWheelEvent? WheelEvent { get; }

    public ICanvasWidgetDragEvent? LeftDragEvent { get; }

    public ICanvasWidgetDragEvent? RightDragEvent { get; }

    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }

    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasWidgetMarqueeOperation(CanvasWidgetArgs args)
    {
        var e = new CanvasHostDragEventMarqueeMenu();
        // The menu drag handler is created first so its event can be relayed through this
        // operation's own event.
        e.EvRequestToShowMarqueeMenu += () => EvRequestToShowMarqueeMenu?.Invoke();

        IdleEvent = new CanvasWidgetIdleEventLocationSender(args)
        {
            CursorType = GuiCursorType.SizeAll,
        };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = new CanvasWidgetDragEventTranslateMarquee(args);
        RightDragEvent = e;
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
        KeyEvent = new CanvasWidgetKeyEventMarquee(args);
    }

    public void Dispose()
    {

    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        if (args.Canvas == null)
            return false;

        // With Shift or Alt held the marquee does not claim the pointer, so those modifier
        // gestures are not taken as marquee moves.
        if (args.IsShiftPressed)
            return false;

        if (args.IsAltPressed)
            return false;

        // The hit test uses canvas pixels, not device pixels.
        return args.Canvas.Marquee.Contains(args.CanvasPx);
    }
}
