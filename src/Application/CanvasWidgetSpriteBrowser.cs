
/*
 * Canvas widget for the sprite browser. It has ZIndex 51, draws nothing, and its operation handles
 * only the mouse wheel and the left drag.
 */
namespace SpriteEditor.Application;

internal class CanvasWidgetSpriteBrowser : ICanvasWidget, ICanvasOperatableWidget
{

    #region ICanvasWidget

    public ICanvasWidgetOperation Operation { get; }

    public ICanvasWidgetGraphics Graphics => null;

    public int ZIndex => 51;

    #endregion


    public CanvasWidgetSpriteBrowser(CanvasWidgetArgs args)
    {
      Operation = new CanvasWidgetSpriteBrowserOperation(args);
    }

    public void Dispose()
    {
    }
	
}



internal class CanvasWidgetSpriteBrowserOperation : ICanvasWidgetOperation
{

    #region ICanvasWidgetOperation

    public ICanvasWidgetIdleEvent IdleEvent { get; }
    public ICanvasWidgetWheelEvent WheelEvent { get; }
    public ICanvasWidgetDragEvent LeftDragEvent { get; }
    public ICanvasWidgetDragEvent RightDragEvent { get; }
    public ICanvasWidgetDragEvent MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent KeyEvent { get; }
    #endregion

    public CanvasWidgetSpriteBrowserOperation(CanvasWidgetArgs args)
    {

      // Only the wheel and left-drag handlers are set; IdleEvent, RightDragEvent, MiddleDragEvent
      // and KeyEvent stay null, unlike the preview browser, which sets all but KeyEvent.
      WheelEvent = new CanvasWidgetWheelEventScalingSprite(args);
      LeftDragEvent = new CanvasWidgetDragEventSpritePlayPause(args);
    }




    public void Dispose()
    {
    }

    /// <summary>
    /// Accepts every position.
    /// </summary>
    public bool IsCollided(CanvasWidgetCollisionArgs args) => true;

}
