namespace SpriteEditor.DataTransferObject
{
    /// <summary>
    /// Every setter is private, so values are fixed after construction.
    /// </summary>
    internal class SqThemeContentFrameListItem
    {
        public SqStyleReactiveBox Body { get; private set; } = new SqStyleReactiveBox();
        public SqStyleReactiveBox BodyChecked { get; private set; } = new SqStyleReactiveBox();
        public BrabeniaColor Checkmark { get; private set; } = BrabeniaColor.Black;

        /// <summary>
        /// Unlike the box styles and Checkmark, the icons have no default. The parameterless
        /// constructor leaves IconSelected and IconLinked null.
        /// </summary>
        public IReadOnlyGuiImage32 IconSelected { get; private set; }
        public IReadOnlyGuiImage32 IconLinked { get; private set; }

        public SqThemeContentFrameListItem() { }
        public SqThemeContentFrameListItem(SqStyleReactiveBox body, SqStyleReactiveBox bodyChecked, BrabeniaColor checkmark, IReadOnlyGuiImage32 iconSelected, IReadOnlyGuiImage32 iconLinked)
        {
            Body = body;
            BodyChecked = bodyChecked;
            Checkmark = checkmark;
            IconSelected = iconSelected;
            IconLinked = iconLinked;
        }
    }
}
