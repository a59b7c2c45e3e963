namespace SpriteEditor.Domain;

/// <summary>
/// Reads palette indices from a canvas: the colour a tool draws with, the colour under a pixel and
/// the masks of same-coloured pixels used by the bucket and the magic wand.
/// </summary>
internal class CanvasColorService {

    public byte GetColor( ICanvas canvas, CanvasEditDrawColorType colorType ) {
        if( colorType == CanvasEditDrawColorType.MainColor ) return canvas.Palette.MainColorIndex;
        if( colorType == CanvasEditDrawColorType.SubColor ) return canvas.Palette.SubColorIndex;
        return 0;
    }

    /// <summary>
    /// The palette index under pt, or -1 when there is none to pick: no current layer, or with
    /// referCurrentLayerOnly a current layer that is hidden or not a paper. Outside the canvas the
    /// transparent index 0 is picked. Over all layers, the first shown paper with a non-zero pixel
    /// wins, and 0 when every layer is transparent there.
    /// </summary>
    public int PickColor( ICanvas canvas, Point pt, bool referCurrentLayerOnly ) {
        if( canvas.LayerSelector.CurrentRoot == null ) return -1;
        if( !new Rectangle( Point.Empty, canvas.Size ).Contains( pt ) ) return 0;

        if( referCurrentLayerOnly ) {
            var layer = canvas.LayerSelector.CurrentRoot.CurrentLayer;
            if( layer != -1 && canvas.Layers.GetLayerInfoLayerType( layer ) == LayerType.Paper && canvas.Layers.GetLayerInfoShown( layer ) ) {
                return canvas.Layers.GetPixelByBaseImage( layer, pt );
            }
            return -1;
        }

        var root = canvas.LayerSelector.CurrentRoot.Hash;
        foreach( var layer in canvas.Layers.GetLayerHashes( root ) ) {
            if( canvas.Layers.GetLayerInfoLayerType( layer ) == LayerType.Paper && canvas.Layers.GetLayerInfoShown( layer ) ) {
                var pixel = canvas.Layers.GetPixelByBaseImage( layer, pt );
                if( pixel != 0 ) return pixel;
            }
        }
        return 0;
    }

    /// <summary>
    /// The area 4-connected to pt with pt's colour, read from the current layer or from the view.
    /// With limitToMarquee and an active marquee the fill cannot leave the marquee: everything
    /// outside it is painted, on a copy, with a value that differs from pt's. A point outside the
    /// canvas, or outside that marquee, gives a disabled result. The caller owns the result.
    /// </summary>
    public GLBucketResult8 CreateBucketMask( ICanvas canvas, Point pt, bool referCurrentLayerOnly, bool limitToMarquee ) {
        var canvasRect = new Rectangle( Point.Empty, canvas.Size );
        if( !canvasRect.Contains( pt ) ) return default;
        bool walled = limitToMarquee && canvas.Marquee.Enabled;
        if( walled && !canvas.Marquee.Contains( pt ) ) return default;

        if( referCurrentLayerOnly ) {
            var layer = canvas.LayerSelector.CurrentRoot?.CurrentLayer ?? -1;
            if( layer == -1 ) return default;
            using var work = canvas.Layers.GetBaseTextureClone( layer );
            if( walled ) {
                var color = work.GetPixel( pt );
                GLPaint.SetTarget8( work );
                GLPaint.ReverseFillMask8( canvas.Marquee.Mask!, canvasRect, canvas.Marquee.Bounds, (byte)( color == 0 ? 255 : 0 ) );
            }
            return GLPaint.GenerateBucketMask8( work, pt );
        }

        if( walled ) {
            using var work = canvas.ViewTexture.Clone();
            var color = work.GetPixel( pt );
            GLPaint.SetTarget32( work );
            GLPaint.ReverseFillMask32( canvas.Marquee.Mask!, canvasRect, canvas.Marquee.Bounds, color == BrabeniaColor.Black ? BrabeniaColor.White : BrabeniaColor.Black );
            return GLPaint.GenerateBucketMask8( work, pt );
        }
        return GLPaint.GenerateBucketMask8( canvas.ViewTexture, pt );
    }

    /// <summary>
    /// A canvas-sized mask of every pixel that has pt's colour, wherever it lies, read from the
    /// current layer or from the view. The caller disposes the mask.
    /// </summary>
    public (GLTexture8 mask, Rectangle rect) CreateColorMask( ICanvas canvas, Point pt, bool referCurrentLayerOnly ) {
        var mask = new GLTexture8( canvas.Size );
        var rect = new Rectangle( Point.Empty, canvas.Size );

        if( referCurrentLayerOnly ) {
            var layer = canvas.LayerSelector.CurrentRoot.CurrentLayer;
            var baseImage = canvas.Layers.GetBaseTexture( layer );
            byte color = canvas.Layers.GetPixelByBaseImage( layer, pt );
            GLPaint.SetTarget8( mask );
            // The layer is sampled at its own location, so canvas pixel (0,0) reads the layer at
            // (-X,-Y).
            GLPaint.FillMaskWithSpecificColor8To8( baseImage.Texture, rect, new Rectangle( -baseImage.Location.X, -baseImage.Location.Y, mask.Width, mask.Height ), 255, color );
        } else {
            var view = canvas.ViewTexture;
            var color = view.GetPixel( pt );
            GLPaint.SetTarget8( mask );
            GLPaint.FillMaskWithSpecificColor32To8( view, rect, rect, 255, color );
        }
        return (mask, rect);
    }
}
