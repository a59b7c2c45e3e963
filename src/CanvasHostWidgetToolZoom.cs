/*
 * Exposes the zoom operator as a canvas widget that draws nothing, stacked at ZIndex 50, and
 * disposes the operator when the widget is disposed.
 */
namespace SpriteEditor;

/// <summary>
/// Hosts the zoom operation; it draws nothing.
/// </summary>
internal class CanvasHostWidgetToolZoom : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    public CanvasHostWidgetToolZoom(Application.CanvasWidgetArgs args)
    {
        Operation = new CanvasHostOperatorToolZoom(args);
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
