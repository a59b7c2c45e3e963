namespace SpriteEditor.DataTransferObject
{
    /// <summary>
    /// Styling for one frame list row: a box for the normal state, a box for the checked state, a
    /// checkmark colour and two icons. Field initializers give empty boxes and black. The full
    /// constructor overwrites all of them. The icons stay null under the default constructor.
    /// </summary>
    internal class SqThemeContentFrameListItem
    {
        public SqStyleReactiveBox Body { get; private set; } = new SqStyleReactiveBox();
        public SqStyleReactiveBox BodyChecked { get; private set; } = new SqStyleReactiveBox();
        public BrabeniaColor Checkmark { get; private set; } = BrabeniaColor.Black;

        public IReadOnlyGuiImage32 IconSelected { get; private set; }
        public IReadOnlyGuiImage32 IconLinked { get; private set; }

        public SqThemeContentFrameListItem() { }
        public SqThemeContentFrameListItem(SqStyleReactiveBox stndrd, SqStyleReactiveBox chk, BrabeniaColor text, IReadOnlyGuiImage32 icon_select, IReadOnlyGuiImage32 icon_link)
        {
            Body = stndrd;
            BodyChecked = chk;
            // The checkmark colour comes from the parameter named text.
            Checkmark = text;
            IconSelected = icon_select;
            IconLinked = icon_link;
        }
    }
}
