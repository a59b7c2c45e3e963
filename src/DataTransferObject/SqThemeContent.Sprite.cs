namespace SpriteEditor.DataTransferObject
{
    /// <summary>
    /// Styling for one sprite list row, with the same shape as the frame list row: normal and
    /// checked boxes, a checkmark colour taken from the text parameter, and two icons. The icons
    /// remain null when the default constructor is used.
    /// </summary>
    internal class SqThemeContentSpriteListItem
    {
        public SqStyleReactiveBox Body { get; private set; } = new SqStyleReactiveBox();
        public SqStyleReactiveBox BodyChecked { get; private set; } = new SqStyleReactiveBox();
        public BrabeniaColor Checkmark { get; private set; } = BrabeniaColor.Black;

        public IReadOnlyGuiImage32 IconSelected { get; private set; }
        public IReadOnlyGuiImage32 IconLinked { get; private set; }

        public SqThemeContentSpriteListItem() { }
        public SqThemeContentSpriteListItem(SqStyleReactiveBox stndrd, SqStyleReactiveBox chk, BrabeniaColor text, IReadOnlyGuiImage32 icon_select, IReadOnlyGuiImage32 icon_link)
        {
            Body = stndrd;
            BodyChecked = chk;
            Checkmark = text;
            IconSelected = icon_select;
            IconLinked = icon_link;
        }
    }
}
