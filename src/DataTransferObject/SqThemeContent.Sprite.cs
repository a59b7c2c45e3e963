namespace SpriteEditor.DataTransferObject
{
    /// <summary>
    /// Same shape as the frame list item but a separate type, so sprite rows are themed
    /// independently of frame rows.
    /// </summary>
    internal class SqThemeContentSpriteListItem
    {
        public SqStyleReactiveBox Body { get; private set; } = new SqStyleReactiveBox();
        public SqStyleReactiveBox BodyChecked { get; private set; } = new SqStyleReactiveBox();
        public BrabeniaColor Checkmark { get; private set; } = BrabeniaColor.Black;

        /// <summary>
        /// The icons have no default, so the parameterless constructor leaves IconSelected and
        /// IconLinked null.
        /// </summary>
        public IReadOnlyGuiImage32 IconSelected { get; private set; }
        public IReadOnlyGuiImage32 IconLinked { get; private set; }

        public SqThemeContentSpriteListItem() { }
        public SqThemeContentSpriteListItem(SqStyleReactiveBox body, SqStyleReactiveBox bodyChecked, BrabeniaColor checkmark, IReadOnlyGuiImage32 iconSelected, IReadOnlyGuiImage32 iconLinked)
        {
            Body = body;
            BodyChecked = bodyChecked;
            Checkmark = checkmark;
            IconSelected = iconSelected;
            IconLinked = iconLinked;
        }
    }
}
