/*
 * Four immutable status bar entry shapes that implement IStatusDisplayItem: icon with one text,
 * icon with two texts, text alone, and colour with an RGB visibility flag and text. Being record
 * structs, they compare by value.
 */
namespace SpriteEditor.DataTransferObject
{
    internal readonly record struct StatusDisplayItemIconText(StatusDisplayIconType Icon, string Text)
        : IStatusDisplayItem
    { }

    internal readonly record struct StatusDisplayItemIconTextText(StatusDisplayIconType Icon, string Text0, string Text1)
        : IStatusDisplayItem
    { }

    internal readonly record struct StatusDisplayItemText(string Text)
        : IStatusDisplayItem
    { }

    internal readonly record struct StatusDisplayItemColorText(BrabeniaColor Color, bool RgbVisible, string Text)
        : IStatusDisplayItem
    { }
}
