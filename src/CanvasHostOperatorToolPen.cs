/*
 * Sets up the pen tool's input handlers: the left drag draws in the main colour, the middle drag
 * scrolls, the wheel scales, and the right drag depends on a setting. setOption copies the line
 * width and smoothing from the tool options into the handlers and picks the right-drag handler. It
 * runs once in the constructor and again on each change to the tool options or to the drawing
 * right tool, until Dispose unsubscribes it.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

/// <summary>
/// Draws along the stroke in the main color with the left button; the right button erases or picks
/// a color, as the right-tool setting says.
/// </summary>
internal class CanvasHostOperatorToolPen : ICanvasWidgetOperation
{
    private EditorSettings settings;
    private CanvasWidgetIdleEventDraw idle;
    private CanvasWidgetWheelEventScaling wheel;
    private CanvasHostDragEventPen left;
    private CanvasWidgetDragEventScroll middle;
    private CanvasHostDragEventPen subPen;
    private CanvasHostDragEventEyedropper subEyedropper;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolPen(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        // These subscriptions keep this object attached to the settings' events until Dispose
        // removes them.
        settings.ToolOptions.EvChanged += setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged += setOption;

        idle = new(args) { CursorType = GuiCursorType.Draw };
        left = new(args);
        wheel = new(args);
        middle = new();

        // Both right-button handlers are made up front, so setOption only has to swap which one
        // RightDragEvent points at.
        subPen = new(args);
        subEyedropper = new(args);

        IdleEvent = idle;
        WheelEvent = wheel;
        LeftDragEvent = left;
        MiddleDragEvent = middle;
        // Runs last, after all handlers exist, since setOption writes to each of them.
        setOption();
    }

    public void Dispose()
    {
        settings.ToolOptions.EvChanged -= setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged -= setOption;
    }

    /// <summary>
    /// Returning true claims every position on the canvas for this tool.
    /// </summary>
    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }

    private void setOption()
    {
        idle.ColorType = CanvasEditDrawColorType.MainColor;
        idle.lineWidth = settings.ToolOptions.PenLineWidth;

        left.ColorType = CanvasEditDrawColorType.MainColor;
        left.LineWidth = settings.ToolOptions.PenLineWidth;
        left.SmoothLine = settings.ToolOptions.PenLineSmoothing;

        // A right-tool value outside the two handled leaves RightDragEvent unchanged.
        var rt = settings.CanvasEdit.GetDrawingRightTool();
        if (rt == DrawingRightToolType.Eraser)
        {
            subPen.ColorType = CanvasEditDrawColorType.Transparent;
            subPen.LineWidth = settings.ToolOptions.PenLineWidth;
            subPen.SmoothLine = settings.ToolOptions.PenLineSmoothing;
            RightDragEvent = subPen;
        }
        else if (rt == DrawingRightToolType.Eyedropper)
        {
            subEyedropper.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
            RightDragEvent = subEyedropper;
        }
    }
}
