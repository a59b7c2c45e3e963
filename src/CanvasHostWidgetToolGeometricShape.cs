/*
 * Hosts the geometric-shape operation as a canvas widget without graphics, at ZIndex 50. It also
 * keeps the operation as its concrete type so that ShapeType can be forwarded, which reruns the
 * operation's option setup. Dispose passes through to the operation.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolGeometricShape : ICanvasWidget, ICanvasOperatableWidget
{
    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 50;

    private CanvasHostOperatorToolGeometricShape op;

    public CanvasEditDrawShapeType ShapeType
    {
        get => op.ShapeType;
        set => op.ShapeType = value;
    }

    public CanvasHostWidgetToolGeometricShape(Application.CanvasWidgetArgs args)
    {
        op = new CanvasHostOperatorToolGeometricShape(args);
        Operation = op;
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
