/*
 * Draws the canvas's temporary image. The paint data refreshes on camera updates and on temporary
 * image clear or render. It maps the image's rendered region to device pixels clipped to the
 * camera view, and derives the matching canvas-pixel source rectangle. The graphics class wraps
 * that data, and the draw-only widget places it at z-index 13.
 */
namespace SpriteEditor;

class CanvasHostPainterDataTemporaryImage : CanvasWidgetGraphicsPaintData
{
    public bool Visible { get; private set; }

    public IReadOnlyGLTexture32? Texture { get; private set; }

    public System.Drawing.Rectangle DstRect { get; private set; }

    public System.Drawing.RectangleF SrcRect { get; private set; }

    public bool FlipH { get; private set; }

    public bool FlipV { get; private set; }

    public CanvasHostPainterDataTemporaryImage()
    {
        
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Camera.EvUpdated += Refresh;
        args.Slot.EvTemporaryImageCleared += Refresh;
        args.Slot.EvTemporaryImageRendered += Refresh;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Camera.EvUpdated -= Refresh;
        args.Slot.EvTemporaryImageCleared -= Refresh;
        args.Slot.EvTemporaryImageRendered -= Refresh;
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        // In Clear mode, or with no canvas, every value is reset so nothing is drawn.
        if (args.Canvas != null && args.Canvas.TemporaryImage.Mode != CanvasTemporaryImageMode.Clear)
        {
            var temporaryImage = args.Canvas.TemporaryImage;
            var region = args.Camera.CanvasPxToDevicePx(temporaryImage.RenderedRegion);

            // Only the on-screen part is kept. For example, region (-20,0,100,50) clipped by
            // (0,0,800,600) gives (0,0,80,50), and SrcRect then covers the matching canvas pixels.
            this.DstRect = System.Drawing.Rectangle.Intersect(region, args.Camera.ClippedDstRect);
            this.SrcRect = args.Camera.DevicePxToCanvasPx(this.DstRect);
            this.FlipH = args.Camera.FlipH;
            this.FlipV = args.Camera.FlipV;
            this.Texture = args.Canvas.TemporaryImage.Texture;
        }
        else
        {
            this.DstRect = System.Drawing.Rectangle.Empty;
            this.SrcRect = System.Drawing.RectangleF.Empty;
            this.FlipH = false;
            this.FlipV = false;
            this.Texture = null;
        }

        // Visibility comes from the clipped area alone, so a region entirely off-screen is hidden
        // even when the mode is not Clear.
        Visible = DstRect.Width > 0 && DstRect.Height > 0;
    }
}

class CanvasHostPainterTemporaryImage : ICanvasWidgetGraphics
{
    private CanvasHostPainterDataTemporaryImage paintData;

    public event Action? EvUpdated;

    public CanvasHostPainterTemporaryImage()
    {
        this.paintData = new CanvasHostPainterDataTemporaryImage();
        this.paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData?.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.TemporaryImage;

    public bool Visible => paintData != null ? paintData.Visible : false;

    public bool IsRenderFloor => false;

    public CanvasWidgetGraphicsPaintData? PaintData => paintData;
}

/// <summary>
/// キャンバスに一時画像を描画するウィジェットを表します。
/// </summary>
class CanvasWidgetTemporaryImage : ICanvasWidget
{
    public CanvasWidgetTemporaryImage()
    {
        Graphics = new CanvasHostPainterTemporaryImage();
    }

    public void Dispose() =>
        Graphics?.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    /// <summary>
    /// Settable, with 13 as the default, so it sits above the z 10 to 12 layers drawn behind the
    /// temporary image.
    /// </summary>
    public int ZIndex { get; set; } = 13;

    #endregion
}
