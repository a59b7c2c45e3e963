/*
 * A widget that has no graphics and only handles browsing input. Its operation shows a palm cursor
 * while idle and hands the pointer location to a location sender. The wheel goes to a scaling
 * handler, and left, right and middle drags all scroll. IsCollided returns true for every
 * position, so this operation accepts the pointer anywhere it is asked.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスをブラウズするためのウィジェットを表します。
/// </summary>
class CanvasWidgetBrowser : ICanvasWidget
{
    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation { get; }

    public ICanvasWidgetGraphics? Graphics => null;

    /// <summary>
    /// Fixed stacking order among canvas widgets. Other widgets in this document use 1 to 40 and
    /// 100.
    /// </summary>
    public int ZIndex { get; } = 51;

    #endregion

    public CanvasWidgetBrowser(CanvasWidgetArgs args)
    {
        Operation = new CanvasWidgetBrowsingOperation(args);
    }

    public void Dispose()
    {

    }
}

class CanvasWidgetBrowsingOperation : ICanvasWidgetOperation
{
    public ICanvasWidgetIdleEvent? IdleEvent { get; }

    public ICanvasWidgetWheelEvent? WheelEvent { get; }

    public ICanvasWidgetDragEvent? LeftDragEvent { get; }

    public ICanvasWidgetDragEvent? RightDragEvent { get; }

    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }

    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasWidgetBrowsingOperation(CanvasWidgetArgs args)
    {
        IdleEvent = new CanvasWidgetIdleEventLocationSender(args)
        {
            CursorType = GuiCursorType.Palm,
        };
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
        // No canvas, key or position test is made. Any collision query on this widget succeeds.
        return true;
    }
}
