namespace SpriteEditor.Application
{
    using Domain;
    using Infrastructure;

    /// <summary>
    /// Bundles the four factories a canvas widget needs with shortcut properties to the services it
    /// uses most. Each shortcut reads through Services or Helpers on every access instead of
    /// storing the object. A shortcut therefore returns whatever Services.Canvas,
    /// Services.StatusDisplay or Helpers.SpritePlayback hold at the moment it is read.
    /// </summary>
    internal class CanvasWidgetArgs
    {
        public readonly EditorDomainFactory Domains;
        public readonly EditorServiceFactory Services;
        public readonly AppHelperFactory Helpers;
        public readonly DiContainer Di;
        public CanvasTransparencyGridService TransparencyGrid => Services.Canvas.TransparencyGrid;
        public CanvasTemporaryImageService TemporaryImage => Services.Canvas.TemporaryImage;
        public CanvasColorService Color => Services.Canvas.Color;
        public CanvasCameraService Camera => Services.Canvas.Camera;
        public CanvasPreviewCameraService PreviewCamera => Services.Canvas.PreviewCamera;
        public CanvasSpriteCameraService SpriteCamera => Services.Canvas.SpriteCamera;
        public CanvasGridService Grid => Services.Canvas.Grid;
        public StatusDisplayService StatusDisplay => Services.StatusDisplay;
        public Helper.SpritePlaybackAppHelper SpritePlayback => Helpers.SpritePlayback;

        public CanvasWidgetArgs(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            Domains = domains;
            Services = services;
            Helpers = helpers;
            Di = di;
        }
    }
}
