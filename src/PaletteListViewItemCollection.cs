/*
 * Keeps the settings that all palette chips share: the current tool, the transparency pattern and
 * the chip size. Each setter stores the value and pushes it to every chip already in the
 * collection. SetItemSettings gives an item the same stored values, so items set up after a setter
 * call match the rest. It also registers the item's four action objects with the collection's
 * shared handlers, and RemoveItemSettings unregisters the same four.
 */
using SpriteEditor.Domain.Palette;

namespace SpriteEditor
{
    internal class PaletteListViewItemCollection : AdvancedListViewItemCollection<PaletteListViewItem>
    {
        /// <summary>
        /// The chip size is 16 × 16 until SetChipSize is called, while the tool and pattern keep
        /// their type defaults until they are set.
        /// </summary>
        private Size chipSize = new Size(16, 16);
        private PaletteToolType tool;
        private SqStyleDuoColor pattern;

        public AdvancedListViewCollectionItemActionDrag ItemActionCursorDrag { get; }
        public AdvancedListViewCollectionItemActionMarqueeSelect ItemActionMarqueeSelectDrag { get; }
        public PaletteListViewCollectionItemAction ItemActionPalette { get; }

        public PaletteListViewItemCollection()
        {
            ItemActionCursorDrag = new AdvancedListViewCollectionItemActionDrag();
            ItemActionMarqueeSelectDrag = new AdvancedListViewCollectionItemActionMarqueeSelect();
            ItemActionPalette = new PaletteListViewCollectionItemAction();
        }

        public void SetCurrentTool(PaletteToolType tool)
        {
            this.tool = tool;
            foreach (PaletteListViewItem item in Items)
                item.SetCurrentTool(tool);
        }

        public void SetTransparentPattern(SqStyleDuoColor pattern)
        {
            this.pattern = pattern;
            foreach (PaletteListViewItem item in Items)
                item.SetTransparentPattern(pattern);
        }

        public void SetChipSize(Size chipSize)
        {
            this.chipSize = chipSize;
            foreach (PaletteListViewItem item in Items)
                item.SetChipSize(chipSize);
        }

        protected override void SetItemSettings(PaletteListViewItem item)
        {
            item.SetCurrentTool(tool);
            item.SetTransparentPattern(pattern);
            item.SetChipSize(chipSize);

            // Each item action is paired with the matching collection-level handler.
            // RemoveItemSettings must undo exactly these pairs, so a new action has to be added to
            // both methods.
            ItemActionBase.SetItemAction(item.ActionBase);
            ItemActionCursorDrag.SetItemAction(item.ActionCursorDrag);
            ItemActionMarqueeSelectDrag.SetItemAction(item.ActionMarqueeSelectDrag);
            ItemActionPalette.SetItemAction(item.ActionPalette);
        }

        protected override void RemoveItemSettings(PaletteListViewItem item)
        {
            ItemActionBase.RemoveItemAction(item.ActionBase);
            ItemActionCursorDrag.RemoveItemAction(item.ActionCursorDrag);
            ItemActionMarqueeSelectDrag.RemoveItemAction(item.ActionMarqueeSelectDrag);
            ItemActionPalette.RemoveItemAction(item.ActionPalette);
        }
    }
}
