namespace SpriteEditor;

/// <summary>
/// A stroke not yet committed: where Buffer is set, the paper shows Color until the stroke is
/// either written to the paper or thrown away.
/// </summary>
internal record CanvasLayerTemporaryImageArgs(IReadOnlyGLTexture8 Buffer, Rectangle Rect, byte Color);
