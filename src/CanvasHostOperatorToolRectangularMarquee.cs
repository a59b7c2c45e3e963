namespace SpriteEditor;

/// <summary>
/// The left button drags out a rectangular selection (Shift adds, Alt subtracts); the right button
/// clears the selection or raises a request for the marquee menu; arrow keys move the selection.
/// </summary>
internal class CanvasHostOperatorToolRectangularMarquee : ICanvasWidgetOperation
{
    public event Action? EvRequestToShowMarqueeMenu;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolRectangularMarquee(Application.CanvasWidgetArgs args)
    {
        var right = new CanvasHostDragEventMarqueeSub();
        right.EvRequestToShowMarqueeMenu += () =>
        {
            EvRequestToShowMarqueeMenu?.Invoke();
        };

        // Semitransparent 1-pixel preview for the selection cursor.
        IdleEvent = new CanvasWidgetIdleEventMarquee(args) { CursorType = GuiCursorType.Draw, lineWidth = 1, Semitransparent = true };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = new CanvasHostDragEventRectangularMarquee(args);
        RightDragEvent = right;
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
        KeyEvent = new CanvasWidgetKeyEventMarquee(args);
    }

    public void Dispose()
    {
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }
}
