/*
 * Configures the magic-wand selection tool: left drag runs the magic-wand handler, right drag uses
 * a marquee sub-handler, middle drag scrolls and the wheel scales. When the right handler asks to
 * show the marquee menu, the request is passed on through this operator's own event, so owners do
 * not need to reach into the handler. Only the tool options are subscribed, because the right
 * button does not follow the right-tool setting.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

internal class CanvasHostOperatorToolMagicWand : ICanvasWidgetOperation
{
    public event Action? EvRequestToShowMarqueeMenu;

    private EditorSettings settings;
    private CanvasWidgetIdleEventMarquee idle;
    private CanvasWidgetWheelEventScaling wheel;
    private CanvasHostDragEventMagicWand left;
    private CanvasHostDragEventMarqueeSub right;
    private CanvasWidgetDragEventScroll middle;
    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolMagicWand(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;

        // The idle marquee preview is a semitransparent draw cursor one pixel wide.
        idle = new(args) { CursorType = GuiCursorType.Draw, lineWidth = 1, Semitransparent = true };
        wheel = new(args);
        left = new(args);
        right = new();
        right.EvRequestToShowMarqueeMenu += () =>
        {
            EvRequestToShowMarqueeMenu?.Invoke();
        };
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
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        return true;
    }

    private void setOption()
    {
        // Only the left handler reads the magic-wand options.
        left.ReferCurrentLayerOnly = settings.ToolOptions.MagicWandCurrentOnly;
        left.SelectAll = settings.ToolOptions.MagicWandSelectAll;
    }
}
