namespace SpriteEditor.DataTransferObject
{
    /// <summary>
    /// How one palette slot looks in the palette list: its colour, whether it is the main or the
    /// sub colour, and whether the marquee selects it. The slot is its position in the list.
    /// </summary>
    internal record PaletteListItemInformation(BrabeniaColor Color, bool IsMainColor, bool IsSubColor, bool Selected);
}
