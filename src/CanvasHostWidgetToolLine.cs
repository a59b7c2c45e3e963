/*
 * Hosts the line operation as a canvas widget without graphics, at ZIndex 50, and disposes it so
 * its two settings subscriptions are removed.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolLine : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolLine(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolLine(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
