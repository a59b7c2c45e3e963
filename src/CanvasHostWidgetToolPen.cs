/*
 * Hosts a CanvasHostOperatorToolPen as the operation of a canvas widget without graphics, at
 * ZIndex 50, and disposes that operation along with itself.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolPen : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolPen(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolPen(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
