/*
 * Configures the eyedropper tool: idle hover, left drag and right drag all pick colors through
 * eyedropper handlers, while middle drag scrolls and the wheel scales. Only the tool options event
 * is subscribed, because the right button is always an eyedropper and does not depend on the
 * right-tool setting.
 */
namespace SpriteEditor;

internal class CanvasHostOperatorToolEyedropper : ICanvasWidgetOperation
{
    private Domain.Settings.EditorSettings settings;
    private CanvasWidgetIdleEventEyedropper idle;
    private CanvasHostDragEventEyedropper left;
    private CanvasHostDragEventEyedropper right;
    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolEyedropper(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;
        idle = new(args);
        left = new(args);
        right = new(args);
        IdleEvent = idle;
        LeftDragEvent = left;
        RightDragEvent = right;
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        setOption();
    }

    public void Dispose()
    {
        settings.ToolOptions.EvChanged -= setOption;
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }

    private void setOption()
    {
        // All three handlers share the one EyedropperCurrentOnly flag, so hovering and either
        // button sample the same layers.
        idle.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
        left.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
        right.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
    }
}
