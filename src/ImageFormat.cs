/*
 * None is zero, so an unset ImageFormat reads as None.
 */
namespace SpriteEditor;

internal enum ImageFormat {
    None,
    Png,
    Jpg,
    Bmp,
}
