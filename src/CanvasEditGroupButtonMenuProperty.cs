/*
 * Groups the values behind the canvas edit group's marquee context menu and its tab list. Per-item
 * enabled flags, shortcut-key labels and display text are kept as parallel structs whose field
 * names line up item by item. There is also one record per tab and the two labels of the tab menu.
 */
namespace SpriteEditor
{
    internal struct CanvasEditGroupMarqueeMenuPropertiesEnabled
    {
        public bool FlipH;
        public bool FlipV;
        public bool Rotate90;
        public bool Rotate180;
        public bool Rotate270;
        public bool TransformMarquee;
        public bool Cut;
        public bool Copy;
        public bool Paste;
        public bool PasteNewLayer;
        public bool Delete;
        public bool SelectAll;
        public bool DisableMarquee;
        public bool InverseMarquee;
        public bool ShiftColorIndex;
    }

    internal struct CanvasEditGroupMarqueeMenuPropertiesShortcutKeyString
    {
        public string FlipH;
        public string FlipV;
        public string Rotate90;
        public string Rotate180;
        public string Rotate270;
        public string TransformMarquee;
        public string Cut;
        public string Copy;
        public string Paste;
        public string PasteNewLayer;
        public string Delete;
        public string SelectAll;
        public string DisableMarquee;
        public string InverseMarquee;
        public string ShiftColorIndex;
    }

    /// <summary>
    /// Has Rotate, ModifySelection and ModifyImage on top of the fields the enabled and shortcut
    /// structs share, so these three carry text only, with no flag or key of their own.
    /// </summary>
    internal struct CanvasEditGroupMarqueeMenuPropertiesString
    {
        public string FlipH;
        public string FlipV;
        public string Rotate;
        public string Rotate90;
        public string Rotate180;
        public string Rotate270;
        public string TransformMarquee;
        public string Cut;
        public string Copy;
        public string Paste;
        public string PasteNewLayer;
        public string Delete;
        public string ModifySelection;
        public string SelectAll;
        public string DisableMarquee;
        public string InverseMarquee;
        public string ModifyImage;
        public string ShiftColorIndex;
    }

    /// <summary>
    /// Selected and IsInCurrentGroup are independent bools, so any of their four combinations can
    /// be stored for a tab.
    /// </summary>
    internal struct CanvasEditGroupTabListItemInfo
    {
        public int ID;
        public string Text;
        public string FullPath;
        public bool Selected;
        public bool IsInCurrentGroup;
    }

    internal struct CanvasEditGroupTabListPropertyStrings
    {
        public string OpenFileLocation;
        public string Close;
    }
}
