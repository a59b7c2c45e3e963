/*
 * Onion skin painting. The paint data shows the view texture of the root layer of the frame next
 * to the current one, previous or next. The previous frame is tinted blue at reduced opacity and
 * the next frame green. The temporary-image variant refreshes on temporary image changes, is shown
 * only while the temporary image is in Layer mode, and draws only over its rendered region. The
 * graphics class wraps the paint data and relays its updates.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

class CanvasHostPainterDataOnionSkin : CanvasWidgetGraphicsPaintData
{
    private EditorSettings settings;
    private bool isNext;
    /// <summary>
    /// When true, the skin sits behind the temporary image and is limited to its rendered region.
    /// </summary>
    private bool isTemporaryImageBack;

    public bool Visible { get; private set; }

    public IReadOnlyGLTexture32? Texture { get; private set; }

    public float Alpha { get; private set; }

    public float Red { get; private set; }

    public float Green { get; private set; }

    public float Blue { get; private set; }

    public System.Drawing.Rectangle DstRect { get; private set; }

    public System.Drawing.RectangleF SrcRect { get; private set; }

    public bool FlipH { get; private set; }

    public bool FlipV { get; private set; }

    public CanvasHostPainterDataOnionSkin(CanvasWidgetArgs args, bool isNext, bool isTemporaryImageBack)
    {
        this.settings = args.Domains.Settings;
        this.isNext = isNext;
        this.isTemporaryImageBack = isTemporaryImageBack;
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        // Frame events carry a frame ID that onFrameChanged discards before refreshing.
        args.Slot.EvFrameAdded += onFrameChanged;
        args.Slot.EvFrameMoved += onFrameChanged;
        args.Slot.EvFrameRemoved += onFrameChanged;
        args.Slot.EvCurrentFrameChanged += Refresh;
        settings.FrameAnimation.EvOnionSkinOpacityChanged += Refresh;
        settings.FrameAnimation.EvOnionSkinVisibleChanged += Refresh;

        if (isTemporaryImageBack)
        {
            args.Slot.EvTemporaryImageCleared += Refresh;
            args.Slot.EvTemporaryImageRendered += Refresh;
        }
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Slot.EvFrameAdded -= onFrameChanged;
        args.Slot.EvFrameMoved -= onFrameChanged;
        args.Slot.EvFrameRemoved -= onFrameChanged;
        args.Slot.EvCurrentFrameChanged -= Refresh;
        settings.FrameAnimation.EvOnionSkinOpacityChanged -= Refresh;
        settings.FrameAnimation.EvOnionSkinVisibleChanged -= Refresh;

        if (isTemporaryImageBack)
        {
            args.Slot.EvTemporaryImageCleared -= Refresh;
            args.Slot.EvTemporaryImageRendered -= Refresh;
        }
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        // getVisible already returns false for a null canvas, so the null check below also guards
        // the texture lookup.
        bool visible = getVisible(args.Canvas);

        if (args.Canvas != null && visible)
        {
            this.Texture = isNext ? getNextTexture(args.Canvas) : getPrevTexture(args.Canvas);

            if (isNext == false)
                (Alpha, Red, Green, Blue) = getPrevColor();
            else
                (Alpha, Red, Green, Blue) = getNextColor();

            // At the first frame, the previous skin has no texture. At the last frame, the next
            // skin has none. Either case hides it, as does zero opacity.
            this.Visible = Texture != null && Alpha > 0;
        }
        else
        {
            this.Texture = null;
            this.Visible = false;
        }

        // Destination and source rectangles are recomputed even when hidden. SrcRect maps the
        // device rectangle back to canvas pixels for texture sampling.
        this.DstRect = getDstRect(args.Canvas, args.Camera);
        this.SrcRect = args.Camera.DevicePxToCanvasPx(this.DstRect);
        this.FlipH = args.Camera.FlipH;
        this.FlipV = args.Camera.FlipV;
    }

    private bool getVisible(ICanvas canvas)
    {
        if (canvas == null)
            return false;

        if (isTemporaryImageBack)
            return settings.FrameAnimation.OnionSkinVisible && canvas.TemporaryImage.Mode == CanvasTemporaryImageMode.Layer;

        return settings.FrameAnimation.OnionSkinVisible;
    }

    private System.Drawing.Rectangle getDstRect(ICanvas? canvas, ICanvasBoardCamera camera)
    {
        if (isTemporaryImageBack && canvas != null)
            return camera.CanvasPxToDevicePx(canvas.TemporaryImage.RenderedRegion);

        return camera.ClippedDstRect;
    }

    private IReadOnlyGLTexture32? getPrevTexture(ICanvas canvas)
    {
        var i = canvas.FrameSelector.CurrentIndex;
        var hashes = canvas.Frames.GetFrameHashes();

        // Example: current index 2 uses the root layer of frame hashes[1]. Index 0 has no previous
        // frame and yields null.
        if (i > 0)
        {
            var id = canvas.Frames.GetFrameInfoRootLayerID(hashes[i - 1]);
            return canvas.Layers.GetViewTexture(id);
        }

        return null;
    }

    private IReadOnlyGLTexture32? getNextTexture(ICanvas canvas)
    {
        var i = canvas.FrameSelector.CurrentIndex;
        var hashes = canvas.Frames.GetFrameHashes();

        // Example: with 3 frames, index 2 is the last frame and yields null. Index 1 uses
        // hashes[2].
        if (i < hashes.Length - 1)
        {
            var id = canvas.Frames.GetFrameInfoRootLayerID(hashes[i + 1]);
            return canvas.Layers.GetViewTexture(id);
        }

        return null;
    }

    private (float Alpha, float Red, float Green, float Blue) getPrevColor()
    {
        // The previous frame uses 85% of the configured opacity, so opacity 0.6 gives alpha 0.51,
        // tinted pure blue.
        float alpha = settings.FrameAnimation.OnionSkinOpacity * 0.85f;
        return (alpha, 0, 0, 1);
    }

    private (float Alpha, float Red, float Green, float Blue) getNextColor()
    {
        // The next frame uses the full configured opacity with a green tint of 0.75.
        float alpha = settings.FrameAnimation.OnionSkinOpacity;
        return (alpha, 0, 0.75f, 0);
    }

    private void onFrameChanged(int frameID)
    {
        Refresh();
    }
}

/// <summary>
/// Graphics wrapper that exposes the onion skin paint data and its visibility under the OnionSkin
/// graphics type.
/// </summary>
class CanvasHostPainterOnionSkin : ICanvasWidgetGraphics
{
    private CanvasHostPainterDataOnionSkin paintData;

    public event Action? EvUpdated;

    public CanvasHostPainterOnionSkin(CanvasWidgetArgs args, bool isNext, bool isTemporaryImageBack)
    {
        this.paintData = new CanvasHostPainterDataOnionSkin(args, isNext,isTemporaryImageBack);
        this.paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.OnionSkin;

    public bool Visible => paintData.Visible;

    public bool IsRenderFloor => false;

    public CanvasWidgetGraphicsPaintData PaintData => paintData;
}
