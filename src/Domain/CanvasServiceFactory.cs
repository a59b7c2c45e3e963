using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Domain;

/// <summary>
/// The services that work on a canvas on behalf of the canvas widgets and the commands. All are
/// built once and shared by every canvas group.
/// </summary>
internal class CanvasServiceFactory {
    public readonly CanvasCameraService Camera;
    public readonly CanvasSpriteCameraService SpriteCamera;
    public readonly CanvasPreviewCameraService PreviewCamera;
    public readonly CanvasGridService Grid;
    public readonly CanvasColorService Color;
    public readonly CanvasTransparencyGridService TransparencyGrid;
    public readonly CanvasTemporaryImageService TemporaryImage;

    public CanvasServiceFactory( EditorSettings settings ) {
        Camera = new CanvasCameraService( settings );
        SpriteCamera = new CanvasSpriteCameraService( settings );
        PreviewCamera = new CanvasPreviewCameraService( settings );
        Grid = new CanvasGridService( settings );
        Color = new CanvasColorService();
        // The temporary image reads the background checks for its opposite-colour rendering.
        TransparencyGrid = new CanvasTransparencyGridService( settings );
        TemporaryImage = new CanvasTemporaryImageService( TransparencyGrid );
    }
}
