namespace SpriteEditor;

/// <summary>
/// The canvas image of the camera's frame: the composed view of that frame's root layer, drawn
/// over the visible part of the canvas.
/// </summary>
class CanvasHostPainterDataCanvas : CanvasWidgetGraphicsPaintData
{
    public bool Visible { get; private set; }

    public IReadOnlyGLTexture32? Texture { get; private set; }

    public System.Drawing.Rectangle DstRect { get; private set; }

    public System.Drawing.RectangleF SrcRect { get; private set; }

    public bool FlipH { get; private set; }

    public bool FlipV { get; private set; }

    /// <summary>
    /// Every refresh of the canvas image is shown; the camera covers scrolling, zoom and frames.
    /// </summary>
    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Slot.EvChanged += Refresh;
        args.Slot.EvRefreshed += Refresh;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Slot.EvChanged -= Refresh;
        args.Slot.EvRefreshed -= Refresh;
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        this.Texture = args.Canvas != null ? getTexture(args.Canvas, args.Camera.FrameId) : null;
        this.DstRect = args.Camera.ClippedDstRect;
        this.SrcRect = args.Camera.ClippedSrcRect;
        this.FlipH = args.Camera.FlipH;
        this.FlipV = args.Camera.FlipV;
        this.Visible = Texture != null && DstRect.Width > 0 && DstRect.Height > 0;
    }

    /// <summary>
    /// A frame the canvas no longer holds, or no frame (-1), falls back to the current root.
    /// </summary>
    private static IReadOnlyGLTexture32? getTexture(ICanvas canvas, int frameId)
    {
        if (frameId != -1 && Array.IndexOf(canvas.Frames.GetFrameHashes(), frameId) != -1)
        {
            return canvas.Layers.GetViewTexture(canvas.Frames.GetFrameInfoRootLayerID(frameId));
        }
        if (canvas.LayerSelector.CurrentRoot != null)
        {
            return canvas.Layers.GetViewTexture(canvas.LayerSelector.CurrentRoot.Hash);
        }
        return null;
    }
}

/// <summary>
/// Adapts the canvas image paint data to the widget graphics interface and relays its updates.
/// </summary>
class CanvasHostPainterCanvas : ICanvasWidgetGraphics
{
    private CanvasHostPainterDataCanvas paintData;

    public event Action? EvUpdated;

    public CanvasHostPainterCanvas()
    {
        this.paintData = new CanvasHostPainterDataCanvas();
        this.paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.Canvas;

    public bool Visible => paintData.Visible;

    public bool IsRenderFloor => false;

    public CanvasWidgetGraphicsPaintData PaintData => paintData;
}

/// <summary>
/// キャンバスの画像を描画するウィジェットを表します。
/// </summary>
class CanvasWidgetCanvas : ICanvasWidget
{
    public CanvasWidgetCanvas()
    {
        Graphics = new CanvasHostPainterCanvas();
    }

    public void Dispose() =>
        Graphics.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => CanvasWidgetZ.CanvasImage;

    #endregion
}
