/*
 * Previews and then applies a drag that slides a block of palette colors to a new position. The
 * constructor splits the palette indexes into grabbed and ungrabbed sets. DragMove computes the
 * block's target start slot, rewrites every LayoutIndex to show the new order and lays the list
 * out again. DragEnd turns the layout indexes into a 256-entry map and passes it to
 * RearrangePalette if any entry moved. DragEnd and DragCancel both reset LayoutIndex to Index.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// パレットの、色をスライドして並べ替える場合のドラッグイベントを処理します。
    /// </summary>

    internal class PaletteListViewDragEventSlideColors
    {
        private PaletteViewModel vm;
        private AdvancedListViewBody body;
        private PaletteListViewItemCollection collection;
        private PaletteListViewLayout layout;
        private PaletteListViewItem sender;

        /// <summary>
        /// ドラッグ開始時に掴んだ色の配列インデックスです。
        /// "解釈前ドラッグパレットインデックス"でソートされています。
        /// </summary>
        private int[] grabbedItemIndexes;

        /// <summary>
        /// 掴んでいない色の配列インデックスです。
        /// "解釈前ドラッグパレットインデックス"でソートされています。
        /// </summary>
        private int[] otherItemIndexes;

        /// <summary>
        /// いま参照している値のインデックスです。
        /// </summary>
        private int index;

        /// <summary>
        /// ドラッグ対象の中から、DragEnter, DragOverイベントで送られてきた色を指し示します。
        /// </summary>
        private int indexInGrabbedItems;

        public PaletteListViewDragEventSlideColors(
            PaletteViewModel vm, AdvancedListViewBody body, PaletteListViewItemCollection collection, PaletteListViewLayout layout,
            PaletteListViewItem sender, PaletteListViewItem[] grabbedItems)
        {
            this.vm = vm;
            this.body = body;
            this.collection = collection;
            this.layout = layout;
            this.sender = sender;
            // 配列番号はXYが左から右に進む形です。左上から数えます。
            this.grabbedItemIndexes = grabbedItems.Select(x => x.StatePalette.Index).ToArray();
            this.otherItemIndexes = collection.ToArray().Where(x => !grabbedItemIndexes.Contains(x.StatePalette.Index)).Select(x => x.StatePalette.Index).ToArray();
            
            // The starting index is the lowest grabbed index, so a first move that targets the
            // same start slot causes no rearrangement.
            this.index = grabbedItems.Min(x => x.StatePalette.Index);

            // This is the dragged item's offset within the block; it is subtracted from the slot
            // under the pointer. If the sender is not among the grabbed items, the constructor
            // throws.
            this.indexInGrabbedItems = Array.IndexOf<PaletteListViewItem>(grabbedItems, sender);
            if (this.indexInGrabbedItems == -1)
            {
                throw new Exception();
            }
        }

        public void DragMove(IReadOnlyDragAndDrop drag)
        {
            // ドラッグ位置から、色を置きたい配列番号を求めます。
            Point point = new Point(sender.StateBase.X + drag.Location.X, sender.StateBase.Y + drag.Location.Y);
            // Example: the pointer is over slot 10 and the sender is the third grabbed item
            // (offset 2), so the block starts at 8. With 4 grabbed items the upper bound is 252,
            // which keeps the whole block within 256 slots.
            int i = Nztk.Clamp(layout.GetItemIndex(point) - indexInGrabbedItems, 1, 256 - grabbedItemIndexes.Length);

            // もしその配列番号がいまの番号と違うなら、並び替えを行います。
            if (i != index)
            {
                // The order is ungrabbed entries before i, then the grabbed block, then the
                // remaining ungrabbed entries. For example, others [0,1,3,4], grabbed [2] and i =
                // 3 give [0,1,3,2,4].
                int[] dst = new int[collection.Count];
                Array.Copy(otherItemIndexes, dst, i);
                Array.Copy(grabbedItemIndexes, 0, dst, i, grabbedItemIndexes.Length);
                Array.Copy(otherItemIndexes, i, dst, i + grabbedItemIndexes.Length, otherItemIndexes.Length - i);

                // レイアウト番号は、ユーザーが望む並びです。
                for (int j = 0; j < collection.Count; j++)
                {
                    // The entry at collection position dst[j] is given layout slot j.
                    collection[dst[j]].StatePalette.LayoutIndex = j;
                }
                layout.Layout(body.Size);

                index = i;
            }

            // ステータスバーに情報を表示します。
            vm.SendInfoToStatusBar(sender.StatePalette.LayoutIndex, sender.StatePalette.Color);
        }

        public void DragEnd(IReadOnlyDragAndDrop drag)
        {
            bool exchanged = false;
            // dragIndexes[i] holds the layout slot of collection entry i, cast to a byte. The loop
            // always covers 256 entries, and exchanged becomes true only if some entry's slot
            // differs from its position.
            byte[] dragIndexes = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                dragIndexes[i] = (byte)collection[i].StatePalette.LayoutIndex;
                if (i != collection[i].StatePalette.LayoutIndex)
                {
                    exchanged = true;
                }
            }
            
            // パレットの本体を並び替えます。
            if (exchanged)
            {
                vm.RearrangePalette(dragIndexes);
            }

            // This runs after the rearrange request as well, returning every LayoutIndex to its
            // Index.
            resetLayoutIndexes();
        }

        public void DragCancel()
        {
            resetLayoutIndexes();
        }

        /// <summary>
        /// 並び替えの予定を全て破棄して、レイアウトを変更前に戻します。
        /// </summary>
        private void resetLayoutIndexes()
        {
            for (int i = 0; i < collection.Count; i++)
            {
                collection[i].StatePalette.LayoutIndex = collection[i].StatePalette.Index;
            }
            layout.Layout(body.Size);
        }
    }
}
