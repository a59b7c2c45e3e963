/*
 * Passes a canvas's stroke preview through to the model's temporary image: drawing calls and state
 * reads go on unchanged, and the model's cleared and rendered events are re-raised with the canvas
 * attached so listeners can tell which canvas changed. RenderByLayer is the one call that does
 * work of its own, finding the layer's paper and root in the layer collection before rendering.
 */
namespace SpriteEditor;

/// <summary>
/// The stroke preview of a canvas: tools draw into Buffer, render it over the current layer or in
/// opposite colours, and commit it through Cmd.Layers.CopyTextureFromTemporaryToMain.
/// </summary>
internal class CanvasFacadeTemporaryImage
{
    public event EventCanvas EvCleared = a => { };
    public event EventCanvas EvRendered = a => { };

    private readonly CanvasModels models;
    private readonly CanvasTemporaryImage t;

    public CanvasFacadeTemporaryImage(ICanvas canvas, CanvasModels models)
    {
        this.models = models;
        t = models.TemporaryImage;
        // The handlers capture the canvas given here, so each event names the canvas this facade
        // was built for.
        t.EvCleared += () => EvCleared(canvas);
        t.EvRendered += () => EvRendered(canvas);
    }

    public IReadOnlyGLTexture8 Buffer => t.Buffer;
    public IReadOnlyGLTexture32 Texture => t.Texture;
    public CanvasTemporaryImageMode Mode => t.Mode;
    public bool Enabled => t.Enabled;
    public bool IsIncludingMainImage => t.IsIncludingMainImage;
    public Rectangle RenderedRegion => t.RenderedRegion;
    public Rectangle TotalEditRect => t.TotalEditRect;
    public Rectangle LastEditRect => t.LastEditRect;

    public void DrawLine(Point pt0, Point pt1, int lineWidth) => t.DrawLine(pt0, pt1, lineWidth);
    public void FillRectangle(Rectangle rect) => t.FillRectangle(rect);
    public void DrawRectangle(Rectangle rect, int lineWidth) => t.DrawRectangle(rect, lineWidth);
    public void FillEllipse(Rectangle rect) => t.FillEllipse(rect);
    public void DrawEllipse(Rectangle rect, int lineWidth) => t.DrawEllipse(rect, lineWidth);
    public void FillMaskOutline(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect) => t.FillMaskOutline(tx, dstRect, srcRect);
    public void CopyTexture(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect) => t.CopyTexture(tx, dstRect, srcRect);
    public void ReverseFillMask(IReadOnlyGLTexture8 mask, Rectangle rect, Rectangle maskRect, byte color) => t.ReverseFillMask(mask, rect, maskRect, color);
    public void Clear(Rectangle rect) => t.Clear(rect);
    public void ClearRenderingImage(Rectangle rect) => t.ClearRenderingImage(rect);
    public void RenderRefresh(Rectangle rect) => t.RenderRefresh();

    /// <summary>
    /// Shows the root of the layer as it would look with the stroke written in color.
    /// </summary>
    public void RenderByLayer(int layerHash, Rectangle rect, byte color)
    {
        var lc = models.LayerCollection;
        // Only paper layers can be rendered; a hash that is not a paper layer returns with nothing
        // passed to the model.
        if (!lc.ContainsPaperLayer(layerHash)) return;
        // The root is looked up from the layer's info, so the preview combines the stroke with the
        // whole tree the paper belongs to.
        var root = lc.GetRootLayer(lc.GetLayerInfoRootID(layerHash));
        // The refresh args are taken from the models at each call rather than stored.
        t.RenderByLayer(root, lc.GetPaperLayer(layerHash), rect, color, models.GetRefreshArgs());
    }

    public void RenderByOppositeColor(IReadOnlyGLTexture32 src, Rectangle rect, Rectangle srcRect, float alpha) => t.RenderByOppositeColor(src, rect, srcRect, alpha);
}
