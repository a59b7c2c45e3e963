/*
 * Holds one chip's color, its RGB flag and its grid column and row.
 */
namespace SpriteEditor
{
    internal class PaletteListViewItemState
    {
        public BrabeniaColor Color { get; set; }
        public bool RGBVisible { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}
