/*
 * Configures the line tool: left drag draws a line in the main color at LineLineWidth, middle drag
 * scrolls, the wheel scales, and right drag either draws a transparent line or samples color,
 * chosen by the right-tool setting. setOption copies the settings into the handlers at
 * construction and whenever the tool options or the right-tool choice change, and Dispose detaches
 * both subscriptions.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

internal class CanvasHostOperatorToolLine : ICanvasWidgetOperation
{
    private EditorSettings settings;
    private CanvasWidgetIdleEventDraw idle;
    private CanvasWidgetDragEventDrawLine left;
    private CanvasWidgetDragEventScroll middle;
    private CanvasWidgetWheelEventScaling wheel;
    private CanvasWidgetDragEventDrawLine subLine;
    private CanvasHostDragEventEyedropper subEyedropper;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    /// <summary>
    /// setOption swaps this between subLine and subEyedropper. Both handlers are built once in the
    /// constructor and then reused.
    /// </summary>
    public ICanvasWidgetDragEvent? RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolLine(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged += setOption;

        idle = new(args) { CursorType = GuiCursorType.Draw };
        wheel = new(args);
        left = new(args);
        middle = new();

        subLine = new(args);
        subEyedropper = new(args);

        IdleEvent = idle;
        WheelEvent = wheel;
        LeftDragEvent = left;
        MiddleDragEvent = middle;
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
        // Unlike the bucket and shape tools, the idle preview here follows the configured line
        // width, so the preview width tracks the drawn width.
        idle.lineWidth = settings.ToolOptions.LineLineWidth;

        left.ColorType = CanvasEditDrawColorType.MainColor;
        left.LineWidth = settings.ToolOptions.LineLineWidth;

        var rt = settings.CanvasEdit.GetDrawingRightTool();
        // For an Eraser right tool, the transparent line uses the same width as the left line.
        // Other values leave RightDragEvent unchanged.
        if (rt == DrawingRightToolType.Eraser)
        {
            subLine.ColorType = CanvasEditDrawColorType.Transparent;
            subLine.LineWidth = settings.ToolOptions.LineLineWidth;
            RightDragEvent = subLine;
        }
        else if (rt == DrawingRightToolType.Eyedropper)
        {
            subEyedropper.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
            RightDragEvent = subEyedropper;
        }
    }
}
