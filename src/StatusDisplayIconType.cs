/*
 * Icons for a status display; None is the zero default.
 */
namespace SpriteEditor;

internal enum StatusDisplayIconType {
    None,
    Cursor,
    Size,
    Canvas,
}
