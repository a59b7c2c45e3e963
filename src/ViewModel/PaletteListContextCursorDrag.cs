/*
 * Records where a single palette entry is being dragged to, and builds a preview list with that
 * entry moved from its start index to the current drop index.
 */
using SpriteEditor.DataTransferObject;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// パレットを手動で並び替えをしている時に
    /// 移動先の情報を記録するクラス。
    /// </summary>
    internal class PaletteListContextCursorDrag
    {
        /// <summary>ドラッグ現在位置</summary>
        public byte TargetIndex { get; private set; }
        /// <summary>ドラッグで移動してくる予定の位置</summary>
        public byte MoveToIndex { get; private set; }

        public PaletteListContextCursorDrag(byte targetIndex)
        {
            TargetIndex = targetIndex;
            MoveToIndex = targetIndex;
        }

        /// <summary>移動先を記録する。変化があったか返る</summary>
        public bool DragMove(byte moveToIndex)
        {
            // Returns true only on a change, so callers can redraw only when the drop index moves.
            if (moveToIndex != MoveToIndex)
            {
                MoveToIndex = moveToIndex;
                return true;
            }
            return false;
        }

        public IReadOnlyList<PaletteListItemInformation> Convert(IReadOnlyList<PaletteListItemInformation> items)
        {
            if(items.Count == 0)
            {
                return items;
            }

            var itemsCpy = items.ToList();

            var target = items[TargetIndex];
            // Because the entry is removed before it is inserted, MoveToIndex counts positions in
            // the shortened list. For example, with A B C D E, target 1 and move-to 3, the result
            // is A C D B E.
            itemsCpy.RemoveAt(TargetIndex);
            itemsCpy.Insert(MoveToIndex, target);
            return itemsCpy;
        }
    }
}
