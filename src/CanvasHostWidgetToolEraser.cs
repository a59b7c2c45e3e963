/*
 * Hosts the eraser operation as a canvas widget without graphics, at ZIndex 50. It disposes the
 * operation along with itself so the operation's settings handlers are detached.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolEraser : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolEraser(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolEraser(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
