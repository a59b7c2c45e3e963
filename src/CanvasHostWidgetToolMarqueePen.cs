/*
 * Hosts the marquee-pen operation as a canvas widget without graphics, at ZIndex 50. Dispose
 * forwards to the operation so it unsubscribes from the settings.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolMarqueePen : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolMarqueePen(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolMarqueePen(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
