/*
 * Canvas, per-item copy kinds and Image, with None as the zero default.
 */
namespace SpriteEditor;

/// <summary>
/// 中間データのフォーマットの種類
/// </summary>
internal enum IntermediateDataFormatType {
    None,
    Canvas,
    PaletteCopy,
    LayerCopy,
    FrameCopy,
    SpriteCopy,
    Image,
}
