/*
 * Read-only palette with indexed color reads and a color texture, plus events for one changed
 * index or a bulk change.
 */
namespace SpriteEditor;

/// <summary>
/// 読み取り専用パレットデータ
/// </summary>
internal interface IReadOnlyGLTexturePalette {
    event Action<int, BrabeniaColor> EvColorChanged;
    event Action EvColorsChanged;

    int Length { get; }
    IReadOnlyGLTexture32 ColorTexture { get; }

    GLTexturePalette Clone();
    BrabeniaColor GetColor(int index);
    BrabeniaColor[] GetColors();
}
