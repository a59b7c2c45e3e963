/*
 * Configures the eraser tool: left drag paints with transparent color using the eraser width and
 * smoothing options, middle drag scrolls, the wheel scales, and right drag is either a second
 * transparent pen or an eyedropper, according to the right-button tool setting. setOption copies
 * the settings into the handlers. It is called at construction and on every change to the tool
 * options or the right-tool choice, and Dispose removes both subscriptions.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

internal class CanvasHostOperatorToolEraser : ICanvasWidgetOperation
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

    public CanvasHostOperatorToolEraser(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged += setOption;

        // The cursor type is set only here, because setOption updates just the color and width.
        idle = new(args) { CursorType = GuiCursorType.Draw };
        left = new(args);
        wheel = new(args);
        middle = new();

        subPen = new(args);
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
        idle.ColorType = CanvasEditDrawColorType.Transparent;
        idle.lineWidth = settings.ToolOptions.EraserLineWidth;

        left.ColorType = CanvasEditDrawColorType.Transparent;
        left.LineWidth = settings.ToolOptions.EraserLineWidth;
        left.SmoothLine = settings.ToolOptions.EraserLineSmoothing;

        var rt = settings.CanvasEdit.GetDrawingRightTool();
        // Both right-button choices copy the same eraser width and smoothing as the left pen, so
        // the two buttons erase alike. Any other right-tool value leaves RightDragEvent as it was.
        if (rt == DrawingRightToolType.Eraser)
        {
            subPen.ColorType = CanvasEditDrawColorType.Transparent;
            subPen.LineWidth = settings.ToolOptions.EraserLineWidth;
            subPen.SmoothLine = settings.ToolOptions.EraserLineSmoothing;
            RightDragEvent = subPen;
        }
        else if (rt == DrawingRightToolType.Eyedropper)
        {
            subEyedropper.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
            RightDragEvent = subEyedropper;
        }
    }
}
