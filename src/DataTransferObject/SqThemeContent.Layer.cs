/*
 * Styling for one layer list row: normal and checked boxes, two colours and seven icons. The
 * default constructor leaves empty boxes, black colours and null icons. The full constructor takes
 * eleven arguments, many of the same type, so arguments in the wrong order compile silently and
 * show the wrong icon or colour.
 */
namespace SpriteEditor.DataTransferObject
{
    internal class SqThemeContentLayerListItem
    {
        public SqStyleReactiveBox Body { get; private set; } = new SqStyleReactiveBox();
        public SqStyleReactiveBox BodyChecked { get; private set; } = new SqStyleReactiveBox();
        public BrabeniaColor Checkmark { get; private set; } = BrabeniaColor.Black;
        public BrabeniaColor Clipping { get; private set; } = BrabeniaColor.Black;

        public IReadOnlyGuiImage32 IconSelected { get; private set; }
        public IReadOnlyGuiImage32 IconVisible { get; private set; }
        public IReadOnlyGuiImage32 IconInvisible { get; private set; }
        public IReadOnlyGuiImage32 IconFolderClosed { get; private set; }
        public IReadOnlyGuiImage32 IconFolderOpen { get; private set; }
        public IReadOnlyGuiImage32 IconLockTransparent { get; private set; }
        public IReadOnlyGuiImage32 IconPaper { get; private set; }

        public SqThemeContentLayerListItem() { }
        public SqThemeContentLayerListItem(SqStyleReactiveBox stndrd, SqStyleReactiveBox chk, BrabeniaColor text, BrabeniaColor textSub,
            IReadOnlyGuiImage32 icon_select, IReadOnlyGuiImage32 icon_visible, IReadOnlyGuiImage32 icon_hidden, IReadOnlyGuiImage32 icon_folderClose, IReadOnlyGuiImage32 icon_folderOpen, IReadOnlyGuiImage32 icon_lockTransparent, IReadOnlyGuiImage32 icon_blankLayer)
        {
            Body = stndrd;
            BodyChecked = chk;
            // The parameter named text sets Checkmark, and textSub sets Clipping.
            Checkmark = text;
            Clipping = textSub;

            IconSelected = icon_select;
            IconVisible = icon_visible;
            // icon_hidden sets IconInvisible.
            IconInvisible = icon_hidden;
            IconFolderClosed = icon_folderClose;
            IconFolderOpen = icon_folderOpen;
            IconLockTransparent = icon_lockTransparent;
            // icon_blankLayer sets IconPaper.
            IconPaper = icon_blankLayer;
        }
    }
}
