namespace SpriteEditor;

/// <summary>
/// The palette index a drawing tool paints with: the main colour, the sub colour, or the
/// transparent index 0 (the eraser).
/// </summary>
internal enum CanvasEditDrawColorType {
    MainColor,
    SubColor,
    Transparent,
}
