/*
 * Defines two canvas widgets for adding sprites, one for the first sprite and one for later
 * sprites. Each widget draws nothing, has ZIndex 100, and supplies only an operation that bundles
 * its input handlers. Both operations share wheel scaling, middle-drag scrolling and a right drag
 * that ends sprite adding. They differ in their idle event and their left-drag handler. KeyEvent
 * is never assigned, and IsCollided returns true for any point.
 */
using System.Drawing;

namespace SpriteEditor.Application
{
  internal class CanvasWidgetAddSprite : ICanvasWidget, ICanvasOperatableWidget
  {

    #region ICanvasWidget
    public ICanvasWidgetOperation Operation { get; private set; }
    /// <summary>
    /// Null graphics: the widget only takes input and draws nothing itself.
    /// </summary>
    public ICanvasWidgetGraphics Graphics => null;
    public int ZIndex => 100;
    #endregion



    public CanvasWidgetAddSprite(CanvasWidgetArgs args)
    {
      // The operation is created once here and its setter is private, so it stays fixed for the
      // widget's life.
      Operation = new CanvasWidgetAddSpriteOperation(args);
    }



    public void Dispose()
    {
    }

  }

  internal class CanvasWidgetAddSpriteFirst : ICanvasWidget, ICanvasOperatableWidget
  {

    #region ICanvasWidget
    public ICanvasWidgetOperation Operation { get; private set; }
    public ICanvasWidgetGraphics Graphics => null;
    public int ZIndex => 100;
    #endregion



    public CanvasWidgetAddSpriteFirst(CanvasWidgetArgs args)
    {
      Operation = new CanvasWidgetAddSpriteFirstOperation(args);
    }



    public void Dispose()
    {
    }

  }



  internal class CanvasWidgetAddSpriteFirstOperation : ICanvasWidgetOperation
  {

    #region ICanvasWidgetOperation

    public ICanvasWidgetIdleEvent IdleEvent { get; private set; }
    public ICanvasWidgetWheelEvent WheelEvent { get; private set; }
    public ICanvasWidgetDragEvent LeftDragEvent { get; private set; }
    public ICanvasWidgetDragEvent RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent MiddleDragEvent { get; private set; }
    public ICanvasWidgetKeyEvent KeyEvent { get; private set; }

    #endregion

    public CanvasWidgetAddSpriteFirstOperation(CanvasWidgetArgs args)
    {

      // The idle handler is a marquee with the draw cursor, unlike the later-sprite operation's
      // add-sprite idle handler.
      IdleEvent = new CanvasWidgetIdleEventMarquee(args) { CursorType = GuiCursorType.Draw };
      WheelEvent = new CanvasWidgetWheelEventScaling(args);
      // The left-drag handler is the first-sprite variant; this and the idle event are the only
      // differences from CanvasWidgetAddSpriteOperation.
      LeftDragEvent = new CanvasWidgetDragEventAddSpriteFirst(args);
      MiddleDragEvent = new CanvasWidgetDragEventScroll();
      // A right drag leaves sprite adding in both operations.
      RightDragEvent = new CanvasWidgetDragEventEndSpriteAdding(args);
    }


    public void Dispose()
    {
    }

    /// <summary>
    /// Claims every position, so this widget receives the input wherever the pointer is.
    /// </summary>
    public bool IsCollided(CanvasWidgetCollisionArgs args) => true;

  }

  internal class CanvasWidgetAddSpriteOperation : ICanvasWidgetOperation
  {

    #region ICanvasWidgetOperation

    public ICanvasWidgetIdleEvent IdleEvent { get; private set; }
    public ICanvasWidgetWheelEvent WheelEvent { get; private set; }
    public ICanvasWidgetDragEvent LeftDragEvent { get; private set; }
    public ICanvasWidgetDragEvent RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent MiddleDragEvent { get; private set; }
    public ICanvasWidgetKeyEvent KeyEvent { get; private set; }

    #endregion

    public CanvasWidgetAddSpriteOperation(CanvasWidgetArgs args)
    {

      // Same wheel, middle and right handlers as the first-sprite operation, but with add-sprite
      // idle and left-drag handlers.
      IdleEvent = new CanvasWidgetIdleEventAddSprite(args) { CursorType = GuiCursorType.Draw };
      WheelEvent = new CanvasWidgetWheelEventScaling(args);
      LeftDragEvent = new CanvasWidgetDragEventAddSprite(args);
      MiddleDragEvent = new CanvasWidgetDragEventScroll();
      RightDragEvent = new CanvasWidgetDragEventEndSpriteAdding(args);
    }


    public void Dispose()
    {
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args) => true;

  }
}
