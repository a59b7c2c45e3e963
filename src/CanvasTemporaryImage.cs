namespace SpriteEditor;

/// <summary>
/// Where a stroke is drawn before it is committed. Shapes are drawn with 255 into the 8-bit
/// Buffer (the stroke mask); rendering turns the buffer into the 32-bit Texture shown over the
/// canvas in RenderedRegion, either as the current layer would look with the stroke (Layer) or as
/// the colours opposite to those under it (OppositeColor).
/// </summary>
internal class CanvasTemporaryImage : IDisposable
{
    public event Action EvCleared = () => { };
    public event Action EvRendered = () => { };

    private const byte DRAWN = 255;

    private GLTexture8 buffer;
    private GLTexture32 texture;

    public CanvasTemporaryImage(Size size)
    {
        buffer = new GLTexture8(size);
        texture = new GLTexture32(size);
    }

    public IReadOnlyGLTexture8 Buffer => buffer;
    /// <summary>
    /// The stroke mask; the same texture as Buffer.
    /// </summary>
    public IReadOnlyGLTexture8 Mask => buffer;
    public IReadOnlyGLTexture32 Texture => texture;
    public CanvasTemporaryImageMode Mode { get; private set; } = CanvasTemporaryImageMode.Clear;
    public bool Enabled => Mode != CanvasTemporaryImageMode.Clear;
    public bool IsIncludingMainImage => Mode == CanvasTemporaryImageMode.Layer;
    public Rectangle RenderedRegion { get; private set; }
    /// <summary>
    /// Area drawn since the buffer was last cleared.
    /// </summary>
    public Rectangle TotalEditRect { get; private set; }
    /// <summary>
    /// Area of the last shape drawn.
    /// </summary>
    public Rectangle LastEditRect { get; private set; }

    public void Dispose()
    {
        buffer.Dispose();
        texture.Dispose();
    }

    public void Resize(Size size)
    {
        buffer.Dispose();
        texture.Dispose();
        buffer = new GLTexture8(size);
        texture = new GLTexture32(size);
        Mode = CanvasTemporaryImageMode.Clear;
        RenderedRegion = Rectangle.Empty;
        TotalEditRect = Rectangle.Empty;
        LastEditRect = Rectangle.Empty;
    }

    /// <summary>
    /// Edit rectangles are kept within the buffer, so they can be cut out of it directly.
    /// </summary>
    private void edited(Rectangle rect)
    {
        rect = Rectangle.Intersect(rect, new Rectangle(Point.Empty, buffer.Size));
        if (rect.Width <= 0 || rect.Height <= 0) return;
        LastEditRect = rect;
        TotalEditRect = TotalEditRect.IsEmpty ? rect : Rectangle.Union(TotalEditRect, rect);
    }

    private void drawBuffer(Action draw)
    {
        GLPaint.SaveTarget("_canvas_temporary_image");
        GLPaint.SetTarget8(buffer);
        draw();
        GLPaint.RestoreTarget("_canvas_temporary_image");
    }

    public void DrawLine(Point pt0, Point pt1, int lineWidth)
    {
        int left = Math.Min(pt0.X, pt1.X) - lineWidth / 2;
        int top = Math.Min(pt0.Y, pt1.Y) - lineWidth / 2;
        edited(new Rectangle(left, top, Math.Abs(pt0.X - pt1.X) + lineWidth, Math.Abs(pt0.Y - pt1.Y) + lineWidth));
        drawBuffer(() => GLPaint.DrawLine8(pt0, pt1, lineWidth, DRAWN));
    }

    public void FillRectangle(Rectangle rect)
    {
        edited(rect);
        drawBuffer(() => GLPaint.FillRect8(rect, DRAWN));
    }

    public void DrawRectangle(Rectangle rect, int lineWidth)
    {
        edited(rect);
        drawBuffer(() => GLPaint.DrawRect8(rect, lineWidth, DRAWN));
    }

    public void FillEllipse(Rectangle rect)
    {
        edited(rect);
        drawBuffer(() => GLPaint.FillEllipse8(rect, DRAWN));
    }

    public void DrawEllipse(Rectangle rect, int lineWidth)
    {
        edited(rect);
        drawBuffer(() => GLPaint.DrawEllipse8(rect, lineWidth, DRAWN));
    }

    public void FillMaskOutline(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect)
    {
        edited(dstRect);
        drawBuffer(() => GLPaint.FillMaskOutline8(tx, dstRect, srcRect, DRAWN));
    }

    public void CopyTexture(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect)
    {
        edited(dstRect);
        drawBuffer(() => GLPaint.CopyTexture8To8(tx, dstRect, srcRect));
    }

    /// <summary>
    /// Within rect, writes color wherever mask (placed at maskRect) is not set.
    /// </summary>
    public void ReverseFillMask(IReadOnlyGLTexture8 mask, Rectangle rect, Rectangle maskRect, byte color)
    {
        drawBuffer(() => GLPaint.ReverseFillMask8(mask, rect, maskRect, color));
    }

    /// <summary>
    /// Empties the buffer in rect; the edit rectangles start again.
    /// </summary>
    public void Clear(Rectangle rect)
    {
        drawBuffer(() => GLPaint.FillRect8(rect, 0));
        TotalEditRect = Rectangle.Empty;
        LastEditRect = Rectangle.Empty;
    }

    /// <summary>
    /// Empties the rendered picture in rect and stops showing it.
    /// </summary>
    public void ClearRenderingImage(Rectangle rect)
    {
        GLPaint.SaveTarget("_canvas_temporary_image");
        GLPaint.SetTarget32(texture);
        GLPaint.FillRect32(rect, NztkColor.Transparent, false);
        GLPaint.RestoreTarget("_canvas_temporary_image");
        Mode = CanvasTemporaryImageMode.Clear;
        RenderedRegion = Rectangle.Empty;
        EvCleared();
    }

    /// <summary>
    /// Renders root into Texture with the stroke in the buffer applied to paper in color.
    /// </summary>
    public void RenderByLayer(ICanvasLayerRoot root, ICanvasLayerPaper paper, Rectangle rect, byte color, CanvasLayerRefreshArgs args)
    {
        var full = new Rectangle(Point.Empty, buffer.Size);
        paper.ComposeTemporaryImage(new CanvasLayerTemporaryImageArgs(buffer, full, color), true);
        CanvasLayerRoot.ComposeChildren(root, texture, args);
        paper.ComposeTemporaryImage(new CanvasLayerTemporaryImageArgs(buffer, full, color), false);
        Mode = CanvasTemporaryImageMode.Layer;
        RenderedRegion = RenderedRegion.IsEmpty ? rect : Rectangle.Union(RenderedRegion, rect);
    }

    /// <summary>
    /// Where the buffer is set within rect, draws the colours opposite to src, which holds what
    /// lies under rect starting at srcRect.
    /// </summary>
    public void RenderByOppositeColor(IReadOnlyGLTexture32 src, Rectangle rect, Rectangle srcRect, float alpha)
    {
        GLPaint.SaveTarget("_canvas_temporary_image");
        GLPaint.SetTarget32(texture);
        GLPaint.FillRect32(rect, NztkColor.Transparent, false);
        GLPaint.FillMaskOppositeColor32(src, buffer, rect, srcRect, rect, new GLDrawTextureOption(alpha));
        GLPaint.RestoreTarget("_canvas_temporary_image");
        Mode = CanvasTemporaryImageMode.OppositeColor;
        RenderedRegion = RenderedRegion.IsEmpty ? rect : Rectangle.Union(RenderedRegion, rect);
    }

    /// <summary>
    /// Tells the views the rendered picture changed.
    /// </summary>
    public void RenderRefresh()
    {
        EvRendered();
    }
}
