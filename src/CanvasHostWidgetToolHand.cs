/*
 * Hosts the hand navigation operation as a canvas widget with no graphics, at ZIndex 50. Its
 * Dispose call reaches the operation's empty Dispose method.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolHand : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolHand(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolHand(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
