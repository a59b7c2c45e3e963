/*
 * Mouse buttons, with None as zero for no button.
 */
namespace SpriteEditor;

internal enum SqButtonType {
    None,
    Left,
    Right,
    Middle,
}
