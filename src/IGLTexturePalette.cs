
/*
 * Writable palette with single-index and array writes; SetColors defaults its offset to 0.
 */
namespace SpriteEditor;

internal interface IGLTexturePalette : IReadOnlyGLTexturePalette {
    void SetColor(int index, BrabeniaColor color);
    void SetColors(BrabeniaColor[] colors, int offset = 0);
}
