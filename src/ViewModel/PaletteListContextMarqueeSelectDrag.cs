/*
 * Holds a drag selection over palette entries and rebuilds the selection flags on each Convert.
 * The range runs from a base index to the current end index and can be added to the existing
 * selection. GetMask returns the flags from the last Convert, so at least one Convert call must
 * come first.
 */
using SpriteEditor.DataTransferObject;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// ドラッグ指定で範囲を使用としている時に一時的にデータを保存する。
    /// 補間操作の開始位置から現在のドラッグ位置までの連続選択を行う。
    /// </summary>
    internal class PaletteListContextMarqueeSelectDrag
    {
        int lastSelectedIndex;
        bool isAdd;
        bool isContiguous;
        PaletteListItemInformation[] lastResult;


        /// <summary>開始位置</summary>
        public byte StartIndex { get; private set; }
        /// <summary>終了位置</summary>
        public byte EndIndex { get; private set; }

        public PaletteListContextMarqueeSelectDrag(byte startIndex, bool isAdd, bool isContiguous, int lastSelectedIndex)
        {
            // The start is raised to at least 1, so a drag that begins on entry 0 starts from
            // entry 1.
            startIndex = (byte)Brabenia.Max(startIndex, 1);
            StartIndex = startIndex;
            EndIndex = startIndex;
            this.lastSelectedIndex = lastSelectedIndex;
            this.isAdd = isAdd;
            this.isContiguous = isContiguous;
        }

        /// <summary>行き先をドラッグする。変化があったか返る</summary>
        public bool DragMove(byte endIndex)
        {
            if (endIndex != EndIndex)
            {
                EndIndex = endIndex;
                return true;
            }
            return false;
        }

        /// <summary>ドラッグ結果を反映した値を取得する。</summary>
        public IReadOnlyList<PaletteListItemInformation> Convert(IReadOnlyList<PaletteListItemInformation> items)
        {
            // 時系列
            // -> シフト連選択) lastSelectedIndex, StartIndex, EndIndex
            // -> 未選択連選択) lastSelectedIndex, EndIndex
            // -> 単純開始選択) StartIndex, EndIndex
            //
            // 単純開始選択の場合、"ドラッグ選択開始時のインデックス" 
            // 以外の場合は、lastSelectedIndexが始点となる。

            int base_index;
            // Contiguous mode anchors on the last selected entry only while that entry is still
            // selected. Otherwise, or when lastSelectedIndex is -1, the drag start is the anchor.
            if (isContiguous && lastSelectedIndex != -1 && items[lastSelectedIndex].Selected)
            {
                base_index = lastSelectedIndex;
            }
            else
            {
                base_index = StartIndex;
            }

            // 最初に始点とドラッグ指定位置で範囲を決める。
            int a = Brabenia.Min(base_index, EndIndex);
            int b = Brabenia.Max(base_index, EndIndex);

            var result = System.Linq.Enumerable.ToArray(items);
            for (int i = 0; i < result.Length; i++)
            {
                // Example: base 3, end 7 and isAdd with entry 10 already selected gives 3 to 7
                // plus 10. Without isAdd, only 3 to 7 stay selected.
                bool new_check = 
                    i >= a && i <= b ||
                    isAdd && items[i].Selected;

                // Entries whose flag does not change keep the object already in the copied array.
                if (new_check != items[i].Selected)
                {
                    result[i] = new PaletteListItemInformation(
                        result[i].Color, result[i].IsMainColor, result[i].IsSubColor, new_check);
                }
            }

            lastResult = result;
            return result;
        }

        public bool[] GetMask()
        {
            return lastResult.Select(x => x.Selected).ToArray();
        }
    }
}
