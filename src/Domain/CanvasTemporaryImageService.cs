namespace SpriteEditor.Domain;

/// <summary>
/// Draws a tool's stroke or shape into the canvas's temporary image and shows it before it is
/// committed: either composed into the current layer, or in the colour opposite to what lies
/// under it (for selections). Rendering and committing use the whole area edited so far.
/// </summary>
internal class CanvasTemporaryImageService {
    private readonly CanvasTransparencyGridService transparencyGrid;

    public CanvasTemporaryImageService( CanvasTransparencyGridService transparencyGrid ) {
        this.transparencyGrid = transparencyGrid;
    }

    //--------Drawing--------

    public void DrawLine( ICanvas canvas, Point pt0, Point pt1, int lineWidth ) => canvas.TemporaryImage.DrawLine( pt0, pt1, lineWidth );
    public void DrawRectangle( ICanvas canvas, Rectangle rect, int lineWidth ) => canvas.TemporaryImage.DrawRectangle( rect, lineWidth );
    public void FillRectangle( ICanvas canvas, Rectangle rect ) => canvas.TemporaryImage.FillRectangle( rect );
    public void DrawEllipse( ICanvas canvas, Rectangle rect, int lineWidth ) => canvas.TemporaryImage.DrawEllipse( rect, lineWidth );
    public void FillEllipse( ICanvas canvas, Rectangle rect ) => canvas.TemporaryImage.FillEllipse( rect );

    /// <param name="dstRect">The same size as <paramref name="srcRect"/>.</param>
    public void FillMaskOutline( ICanvas canvas, IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect ) => canvas.TemporaryImage.FillMaskOutline( tx, dstRect, srcRect );

    /// <param name="dstRect">The same size as <paramref name="srcRect"/>.</param>
    public void CopyTexture( ICanvas canvas, IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect ) => canvas.TemporaryImage.CopyTexture( tx, dstRect, srcRect );

    /// <summary>
    /// Erases what was drawn so far but leaves the rendering shown.
    /// </summary>
    public void Clear( ICanvas canvas ) {
        var rect = canvas.TemporaryImage.TotalEditRect;
        canvas.TemporaryImage.Clear( rect );
        canvas.TemporaryImage.ClearRenderingImage( rect );
    }

    //--------Rendering--------

    /// <summary>
    /// Shows the drawing in the current layer with the given colour. Pixels outside the marquee
    /// are cleared first, and on a transparency-locked layer also those outside the layer's opaque
    /// pixels, so the preview shows exactly what DrawToMain would write.
    /// </summary>
    public void RenderAsLayer( ICanvas canvas, byte color ) {
        var layer = getCurrentLayer( canvas );
        if( layer == -1 ) return;
        var rect = canvas.TemporaryImage.TotalEditRect;
        masking( canvas, layer, rect );
        canvas.TemporaryImage.RenderByLayer( layer, rect, color );
        canvas.TemporaryImage.RenderRefresh( rect );
    }

    /// <summary>
    /// Shows the drawing inverted against the background checks and the view beneath it.
    /// Semitransparent draws it at 80% opacity.
    /// </summary>
    public void RenderAsOpponentColor( ICanvas canvas, bool semitransparent ) {
        var background = transparencyGrid.GetTexture();
        if( background == null ) return;
        var rect = canvas.TemporaryImage.TotalEditRect;
        if( rect.Width <= 0 || rect.Height <= 0 ) return;

        var dstRect = new Rectangle( Point.Empty, rect.Size );
        // The tile is placed so the checks stay aligned to canvas coordinates when only rect is
        // copied.
        var tile = transparencyGrid.GetDstRect( canvas, false, false );
        var tileRect = new RectangleF( tile.X - rect.X, tile.Y - rect.Y, tile.Width, tile.Height );

        // The current render target is saved and restored, so drawing outside this method is
        // left as it was.
        GLPaint.SaveTarget( "temporary_image_service" );
        GLPaint.SetupMultiUseTexture32( dstRect.Size );
        GLPaint.SetTarget32( GLPaint.MultiUseTexture32 );
        GLPaint.CopyTextureTiling32To32( background, dstRect, tileRect );
        GLPaint.DrawTexture32To32( canvas.ViewTexture, dstRect, rect );
        GLPaint.RestoreTarget( "temporary_image_service" );

        var alpha = semitransparent ? 0.8F : 1.0F;
        canvas.TemporaryImage.RenderByOppositeColor( GLPaint.MultiUseTexture32, rect, dstRect, alpha );
        canvas.TemporaryImage.RenderRefresh( rect );
    }

    /// <summary>
    /// Hides the rendering and empties the drawing, which ends the operation.
    /// </summary>
    public void DisableRendering( ICanvas canvas ) {
        Clear( canvas );
        canvas.TemporaryImage.RenderRefresh( Rectangle.Empty );
    }

    //--------Commit--------

    /// <summary>
    /// Writes the drawing into the current layer as one undoable edit, masked the same way as
    /// RenderAsLayer.
    /// </summary>
    public void DrawToMain( ICanvas canvas, byte color ) {
        var layer = getCurrentLayer( canvas );
        if( layer == -1 ) return;
        var rect = canvas.TemporaryImage.TotalEditRect;
        masking( canvas, layer, rect );
        canvas.Cmd.Layers.CopyTextureFromTemporaryToMain( layer, rect, color );
    }

    //--------Private--------

    private static int getCurrentLayer( ICanvas canvas ) => canvas.LayerSelector.CurrentRoot?.CurrentLayer ?? -1;

    private static void masking( ICanvas canvas, int layer, Rectangle rect ) {
        if( canvas.Marquee.Mask != null ) {
            var marqueeRect = new Rectangle( canvas.Marquee.Location, canvas.Marquee.Mask.Size );
            canvas.TemporaryImage.ReverseFillMask( canvas.Marquee.Mask, rect, marqueeRect, 0 );
        }
        if( canvas.Layers.GetLayerInfoPaperIsTransparentLocked( layer ) ) {
            var baseImage = canvas.Layers.GetBaseTexture( layer );
            var srcRect = new Rectangle( baseImage.Location, baseImage.Texture.Size );
            canvas.TemporaryImage.ReverseFillMask( baseImage.Texture, rect, srcRect, 0 );
        }
    }
}
