/*
 * Configures the geometric-shape tool: left drag draws the selected shape in the main color,
 * middle drag scrolls, the wheel scales, and right drag either draws the same shape transparently
 * or samples color, according to the right-tool setting. The shape type is stored on this
 * operator. Setting it, changing the tool options or changing the right-tool choice each rerun
 * setOption, which copies the shape type and line width into the handlers.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

internal class CanvasHostOperatorToolGeometricShape : ICanvasWidgetOperation
{
    private EditorSettings settings;
    private CanvasEditDrawShapeType shapeType;
    private CanvasWidgetIdleEventDraw idle;
    private CanvasHostDragEventGeometricShape left;
    private CanvasWidgetDragEventScroll middle;
    private CanvasWidgetWheelEventScaling wheel;
    private CanvasHostDragEventGeometricShape subRect;
    private CanvasHostDragEventEyedropper subEyedropper;

    public CanvasEditDrawShapeType ShapeType
    {
        get => shapeType;
        set
        {
            shapeType = value;
            // Rerunning setOption pushes the new shape into both the left handler and the
            // transparent right handler; without this they would keep drawing the old shape.
            setOption();
        }
    }

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolGeometricShape(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged +=setOption;

        idle = new(args) { CursorType = GuiCursorType.Draw };
        wheel = new(args);
        left = new(args);
        middle = new();

        subRect = new(args);
        subEyedropper = new(args);

        IdleEvent = idle;
        WheelEvent = wheel;
        LeftDragEvent = left;
        MiddleDragEvent = middle;
        // At this point shapeType still holds its default value; it changes only when a caller
        // assigns ShapeType.
        setOption();
    }

    public void Dispose()
    {
        settings.ToolOptions.EvChanged -= setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged -= setOption;
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }

    private void setOption()
    {
        idle.ColorType = CanvasEditDrawColorType.MainColor;
        // The idle preview stays one pixel wide, even though the drawn shapes use ShapeLineWidth.
        idle.lineWidth = 1;

        left.ColorType = CanvasEditDrawColorType.MainColor;
        left.ShapeType = ShapeType;
        left.LineWidth = settings.ToolOptions.ShapeLineWidth;

        var rt = settings.CanvasEdit.GetDrawingRightTool();
        if (rt == DrawingRightToolType.Eraser)
        {
            subRect.ColorType = CanvasEditDrawColorType.Transparent;
            subRect.ShapeType = ShapeType;
            subRect.LineWidth = settings.ToolOptions.ShapeLineWidth;
            RightDragEvent = subRect;
        }
        else if (rt == DrawingRightToolType.Eyedropper)
        {
            subEyedropper.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
            RightDragEvent = subEyedropper;
        }
    }
}
