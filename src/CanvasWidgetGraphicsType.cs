namespace SpriteEditor;

/// <summary>
/// What a widget's graphics draw, which tells the canvas control how to paint its paint data.
/// </summary>
internal enum CanvasWidgetGraphicsType {
    Canvas,
    TransparencyGrid,
    TemporaryImage,
    OnionSkin,
    Grid,
    MarqueeBorder,
    CanvasResizePreview,
    CanvasResizeHandle,
    InfoToast,
}
