
/*
 * Canvas widget for browsing the preview. It has ZIndex 51 and draws nothing. Its operation
 * scrolls on left and middle drags, scales on the wheel, and unlocks the preview on a right drag.
 */
namespace SpriteEditor.Application;

internal class CanvasWidgetPreviewBrowser : ICanvasWidget, ICanvasOperatableWidget
{

    #region ICanvasWidget

    public ICanvasWidgetOperation Operation { get; }

    public ICanvasWidgetGraphics Graphics => null;

    public int ZIndex => 51;

    #endregion


    public CanvasWidgetPreviewBrowser(CanvasWidgetArgs args)
    {
      Operation = new CanvasWidgetPreviewBrowserOperation(args);
    }

    public void Dispose()
    {
    }
	
}



internal class CanvasWidgetPreviewBrowserOperation : ICanvasWidgetOperation
{

    #region ICanvasWidgetOperation

    public ICanvasWidgetIdleEvent IdleEvent { get; }
    public ICanvasWidgetWheelEvent WheelEvent { get; }
    public ICanvasWidgetDragEvent LeftDragEvent { get; }
    public ICanvasWidgetDragEvent RightDragEvent { get; }
    public ICanvasWidgetDragEvent MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent KeyEvent { get; }
    #endregion

    public CanvasWidgetPreviewBrowserOperation(CanvasWidgetArgs args)
    {
      // A single scroll handler instance serves both the left and the middle drag, so both buttons
      // share whatever state it holds.
      CanvasWidgetDragEventScrollPreview drag = new();
      IdleEvent = new CanvasWidgetIdleEventSimple() { CursorType = GuiCursorType.Palm };
      WheelEvent = new CanvasWidgetWheelEventScalingPreview(args);
      LeftDragEvent = drag;
      // A right drag goes to the unlock handler, not to scrolling.
      RightDragEvent = new CanvasWidgetDragEventUnlockPreview();
      MiddleDragEvent = drag;
    }




    public void Dispose()
    {
    }

    /// <summary>
    /// Accepts every position; KeyEvent stays null because nothing assigns it.
    /// </summary>
    public bool IsCollided(CanvasWidgetCollisionArgs args) => true;

}
