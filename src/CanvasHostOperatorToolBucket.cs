/*
 * Configures the paint-bucket tool's canvas input: left drag fills with the main color, middle
 * drag scrolls, the wheel scales, and right drag becomes either a transparent fill or an
 * eyedropper, depending on the right-button tool setting. setOption copies the current tool
 * options into each handler. It runs at construction and again whenever the tool options or the
 * right-tool choice change, so the handlers keep following the settings, and Dispose detaches
 * those two subscriptions.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

internal class CanvasHostOperatorToolBucket : ICanvasWidgetOperation
{
    private EditorSettings settings;
    private CanvasWidgetIdleEventDraw idle;
    private CanvasHostDragEventBucket left;
    private CanvasHostDragEventBucket subBucket;
    private CanvasHostDragEventEyedropper subEyedropper;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    /// <summary>
    /// Reassigned by setOption. It stays null if the first right-tool value is neither Eraser nor
    /// Eyedropper, and later values of that kind leave the last handler in place.
    /// </summary>
    public ICanvasWidgetDragEvent? RightDragEvent { get; private set; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasHostOperatorToolBucket(Application.CanvasWidgetArgs args)
    {
        settings = args.Domains.Settings;
        settings.ToolOptions.EvChanged += setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged += setOption;

        idle = new(args);
        left = new(args);

        subBucket = new(args);
        subEyedropper = new(args);

        IdleEvent = idle;
        LeftDragEvent = left;
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        setOption();
    }

    public void Dispose()
    {
        settings.ToolOptions.EvChanged -= setOption;
        settings.CanvasEdit.EvDrawingRightToolChanged -= setOption;
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        // Returns true for every point, so this operation takes input anywhere on the canvas.
        return true;
    }

    private void setOption()
    {
        idle.CursorType = GuiCursorType.Draw;
        idle.ColorType = CanvasEditDrawColorType.MainColor;
        // The idle preview uses a fixed one-pixel width, because the bucket has no width option.
        idle.lineWidth = 1;

        left.ColorType = CanvasEditDrawColorType.MainColor;
        left.ReferCurrentLayerOnly = settings.ToolOptions.BucketCurrentOnly;
        left.OutlineFill = settings.ToolOptions.BucketOutlineFill;

        var rt = settings.CanvasEdit.GetDrawingRightTool();
        if (rt == DrawingRightToolType.Eraser)
        {
            subBucket.ColorType = CanvasEditDrawColorType.Transparent;
            subBucket.ReferCurrentLayerOnly = settings.ToolOptions.BucketCurrentOnly;
            subBucket.OutlineFill = settings.ToolOptions.BucketOutlineFill;
            RightDragEvent = subBucket;
        }
        else if (rt == DrawingRightToolType.Eyedropper)
        {
            subEyedropper.ReferCurrentLayerOnly = settings.ToolOptions.EyedropperCurrentOnly;
            RightDragEvent = subEyedropper;
        }
    }
}
