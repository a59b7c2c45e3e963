namespace SpriteEditor;

/// <summary>
/// Zooms the canvas view one step about the canvas point under the pointer: wheel up zooms in,
/// wheel down zooms out.
/// </summary>
class CanvasWidgetWheelEventScaling : ICanvasWidgetWheelEvent
{
    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetWheelEventScaling(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Wheel(CanvasWidgetWheelEventArgs e)
    {
        if (e.Canvas is null || e.Delta == 0) return;
        args.Camera.Zoom(e.Canvas, e.CanvasPx, e.Delta > 0);
    }
}

/// <summary>
/// Zooms the preview one step; the preview is always centred, so no point is kept under the
/// pointer.
/// </summary>
class CanvasWidgetWheelEventScalingPreview : ICanvasWidgetWheelEvent
{
    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetWheelEventScalingPreview(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Wheel(CanvasWidgetWheelEventArgs e)
    {
        if (e.Canvas is null || e.Delta == 0) return;
        if (e.Delta > 0)
        {
            args.PreviewCamera.ZoomIn(e.Canvas);
        }
        else
        {
            args.PreviewCamera.ZoomOut(e.Canvas);
        }
    }
}

/// <summary>
/// Zooms the sprite player one step.
/// </summary>
class CanvasWidgetWheelEventScalingSprite : ICanvasWidgetWheelEvent
{
    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetWheelEventScalingSprite(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Wheel(CanvasWidgetWheelEventArgs e)
    {
        if (e.Canvas is null || e.Delta == 0) return;
        if (e.Delta > 0)
        {
            args.SpriteCamera.ZoomIn(e.Canvas);
        }
        else
        {
            args.SpriteCamera.ZoomOut(e.Canvas);
        }
    }
}
