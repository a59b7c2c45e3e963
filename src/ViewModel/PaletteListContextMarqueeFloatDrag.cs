/*
 * Previews dragging a floating block of selected palette entries. The drag offset from the start
 * index is applied to the span between the first and last selected entries, and that block is laid
 * over the real colors at the shifted place. GetMoveToIndex computes the same clamped start index
 * without building a list.
 */
using SpriteEditor.DataTransferObject;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// フロート中にドラッグ指定しているときの情報。
    /// </summary>
    internal class PaletteListContextMarqueeFloatDrag
    {
        byte targetIndex;
        byte targetMoveToIndex;

        public PaletteListContextMarqueeFloatDrag(byte targetIndex)
        {
            this.targetIndex = targetIndex;
            targetMoveToIndex = targetIndex;
        }

        public bool DragMove(byte targetMoveToIndex)
        {
            if(targetMoveToIndex != this.targetMoveToIndex)
            {
                this.targetMoveToIndex = targetMoveToIndex;
                return true;
            }
            return false;
        }

        public IReadOnlyList<PaletteListItemInformation> Convert(IReadOnlyList<PaletteListItemInformation> items, BrabeniaColor[] realColors)
        {
            // Assumes a 256-entry palette: any other real color count returns the items unchanged.
            // Items must also hold 256 entries, since the loop reads items[j] for every result
            // index.
            if(items.Count == 0 || realColors.Length != 256)
            {
                return items;
            }

            var itemsCpy = items.ToList();

            int firstIndex = itemsCpy.FindIndex(x => x.Selected);
            int lastIndex = itemsCpy.FindLastIndex(x => x.Selected);
            if(firstIndex == -1) { return items; }
            
            int width = lastIndex - firstIndex + 1;
            // Example: a selection at 10 to 13 (width 4) dragged from 20 to 25 gives 15. Dragging
            // to 5 gives -5, which is clamped up to 1. The upper bound 252 keeps the block's end
            // at 255, so index 0 is never covered.
            int realFirstIndex = Brabenia.Clamp(firstIndex + (targetMoveToIndex - targetIndex), 1, 256 - width);

            var result = new PaletteListItemInformation[256];

            // 残す部分をコピー
            for (int j = 0; j < result.Length; j++)
            {
                result[j] = new PaletteListItemInformation(
                    realColors[j], items[j].IsMainColor, items[j].IsSubColor, false);
            }

            for (int i = 0; i < width; i++)
            {
                // フロート中の色だったら
                if (items[i + firstIndex].Selected)
                {
                    result[i + realFirstIndex] = new PaletteListItemInformation(
                        items[i + firstIndex].Color, false, false, true);
                }
            }
            return result;
        }

        public int GetMoveToIndex(IReadOnlyList<PaletteListItemInformation> items)
        {
            var itemsCpy = items.ToList();

            int firstIndex = itemsCpy.FindIndex(x => x.Selected);
            int lastIndex = itemsCpy.FindLastIndex(x => x.Selected);
            if (firstIndex == -1) { return -1; }

            int width = lastIndex - firstIndex + 1;
            int realFirstIndex = Brabenia.Clamp(firstIndex + (targetMoveToIndex - targetIndex), 1, 256 - width);

            return realFirstIndex;
        }
    }
}
