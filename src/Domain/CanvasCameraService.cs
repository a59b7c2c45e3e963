using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Domain;

/// <summary>
/// Zooms the canvas view through the zoom steps of the settings. The steps are ascending: zooming
/// in takes the first step above the current scale, zooming out the last one below it, and past
/// either end the scale stays.
/// </summary>
internal class CanvasCameraService {
    private readonly EditorSettings settings;

    public CanvasCameraService( EditorSettings settings ) {
        this.settings = settings;
    }

    public void ZoomIn( ICanvas canvas ) {
        canvas.ViewScale = CanvasZoomSteps.Next( settings.CanvasEdit.Scales, canvas.ViewScale );
    }

    public void ZoomOut( ICanvas canvas ) {
        canvas.ViewScale = CanvasZoomSteps.Previous( settings.CanvasEdit.Scales, canvas.ViewScale );
    }

    /// <summary>
    /// Zooms one step around a canvas pixel, so that pixel stays where it is on screen. The pixel
    /// is clamped to the canvas first. The view position is the canvas point at the centre of the
    /// view, so it moves toward the pixel by the ratio of the scales.
    /// </summary>
    public void Zoom( ICanvas canvas, Point canvasPx, bool isZoomIn ) {
        float nowScale = canvas.ViewScale;
        float newScale = isZoomIn
            ? CanvasZoomSteps.Next( settings.CanvasEdit.Scales, nowScale )
            : CanvasZoomSteps.Previous( settings.CanvasEdit.Scales, nowScale );
        if( nowScale == newScale ) return;

        var pos = new PointF( Nztk.Clamp( canvasPx.X, 0, canvas.Size.Width ), Nztk.Clamp( canvasPx.Y, 0, canvas.Size.Height ) );
        var view = canvas.ViewPosition;
        float ratio = nowScale / newScale;

        canvas.ViewScale = newScale;
        canvas.ViewPosition = new PointF( pos.X - ( pos.X - view.X ) * ratio, pos.Y - ( pos.Y - view.Y ) * ratio );
    }
}

/// <summary>
/// Zooms the sprite player's view of a canvas, through the same steps as the canvas view.
/// </summary>
internal class CanvasSpriteCameraService {
    private readonly EditorSettings settings;

    public CanvasSpriteCameraService( EditorSettings settings ) {
        this.settings = settings;
    }

    public void ZoomIn( ICanvas canvas ) {
        canvas.SpriteViewScale = CanvasZoomSteps.Next( settings.CanvasEdit.Scales, canvas.SpriteViewScale );
    }

    public void ZoomOut( ICanvas canvas ) {
        canvas.SpriteViewScale = CanvasZoomSteps.Previous( settings.CanvasEdit.Scales, canvas.SpriteViewScale );
    }
}

/// <summary>
/// Zooms the preview of a canvas, through the same steps as the canvas view.
/// </summary>
internal class CanvasPreviewCameraService {
    private readonly EditorSettings settings;

    public CanvasPreviewCameraService( EditorSettings settings ) {
        this.settings = settings;
    }

    public void ZoomIn( ICanvas canvas ) {
        canvas.PreviewScale = CanvasZoomSteps.Next( settings.CanvasEdit.Scales, canvas.PreviewScale );
    }

    public void ZoomOut( ICanvas canvas ) {
        canvas.PreviewScale = CanvasZoomSteps.Previous( settings.CanvasEdit.Scales, canvas.PreviewScale );
    }
}

/// <summary>
/// Step lookup shared by the camera services. With steps {1, 2, 4, 8}, Next(3) is 4 and
/// Previous(3) is 2; Next(8) stays 8.
/// </summary>
internal static class CanvasZoomSteps {
    public static float Next( float[] steps, float scale ) {
        foreach( var s in steps ) {
            if( s > scale ) return s;
        }
        return scale;
    }

    public static float Previous( float[] steps, float scale ) {
        for( int i = steps.Length - 1; i >= 0; i-- ) {
            if( steps[ i ] < scale ) return steps[ i ];
        }
        return scale;
    }
}
