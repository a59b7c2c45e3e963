/*
 * Hosts the move operation as a canvas widget without graphics, at ZIndex 50. Disposing the widget
 * calls the operation's empty Dispose.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolMove : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolMove(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolMove(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
