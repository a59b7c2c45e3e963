/*
 * Hosts the bucket operation as a canvas widget with no graphics of its own, at ZIndex 50. Dispose
 * forwards to the operation so it drops its settings subscriptions.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolBucket : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolBucket(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolBucket(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
