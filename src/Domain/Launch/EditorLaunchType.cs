/*
 * Launch modes; Normal is zero, so an unset value means Normal.
 */
namespace SpriteEditor.Domain.Launch;

internal enum EditorLaunchType {
    Normal,
    Direct,
    Recover,
}
