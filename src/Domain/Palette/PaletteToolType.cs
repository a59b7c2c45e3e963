/*
 * Palette tools; unlike oldPaletteToolType, the marquee is a single Marquee member.
 */
namespace SpriteEditor.Domain.Palette;

internal enum PaletteToolType {
    Cursor,
    Marquee,
}
