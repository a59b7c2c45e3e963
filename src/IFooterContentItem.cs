/*
 * Supplies one footer entry's icon, text and color, with separate visibility flags for the color
 * and for its RGB values.
 */
namespace SpriteEditor
{
    internal interface IFooterContentItem
    {
        FooterContentIconType Icon { get; }
        string Text { get; }
        NztkColor Color { get; }
        bool ColorVisible { get; }
        bool ColorRgbVisible { get; }
    }
}
