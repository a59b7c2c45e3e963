/*
 * Declares an empty popover type, which ColorButton opens below itself.
 */
namespace SpriteEditor;

internal class ColorPickerPopover : AdvancedPopover
{
    public ColorPickerPopover()
    {
    }
}
