/*
 * Hosts the eyedropper operation as a canvas widget without graphics, at ZIndex 50. Dispose passes
 * on to the operation so it unsubscribes its tool options handler.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolEyedropper : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolEyedropper(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolEyedropper(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
