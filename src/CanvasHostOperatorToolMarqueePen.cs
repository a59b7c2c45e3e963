/*
 * Configures the marquee-pen tool for painting a selection: left drag adds with a marquee pen,
 * right drag uses a second pen flagged as an eraser, middle drag scrolls and the wheel scales.
 * setOption keeps the idle preview and both pens at MarqueePenLineWidth. It runs again when the
 * tool options or the right-tool choice change, but the right handler itself never changes.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

internal class CanvasHostOperatorToolMarqueePen : ICanvasWidgetOperation
{
    private EditorSettings settings;
    private CanvasWidgetIdleEventMarquee idle;
    private CanvasWidgetWheelEventScaling wheel;
    private CanvasHostDragEventMarqueePen left;
    private CanvasHostDragEventMarqueePen right;
    private CanvasWidgetDragEventScroll middle;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolMarqueePen(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged += setOption;

        idle = new(args) { CursorType = GuiCursorType.Draw, Semitransparent = true };
        wheel = new(args);
        left = new(args);
        // IsEraser is set only at construction, so setOption never changes which pen erases.
        right = new(args) { IsEraser = true };
        middle = new();
        IdleEvent = idle;
        WheelEvent = wheel;
        LeftDragEvent = left;
        RightDragEvent = right;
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
        // All three use one width, so the preview matches what either button paints.
        idle.lineWidth = settings.ToolOptions.MarqueePenLineWidth;
        left.LineWidth = settings.ToolOptions.MarqueePenLineWidth;
        right.LineWidth = settings.ToolOptions.MarqueePenLineWidth;
    }
}
