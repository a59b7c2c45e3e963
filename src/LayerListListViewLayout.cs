/*
 * Lays out the layer list as a vertical stack and maps a pointer position to a drop target for
 * moving layers. LayerListListViewLayout gives each item in the shared item collection its bounds
 * and content size, then raises events so the view can repaint. GetMoveToState reads those bounds,
 * so it only gives correct answers after Layout has run for the current items.
 * LayerListListViewMoveToPointer holds the chosen target and raises EvChanged only when the target
 * really changes.
 */
using SpriteEditor.ViewModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class LayerListListViewLayout : IAdvancedListViewLayout
    {
        /// <summary>構造化アイテムリスト</summary>
        private LayerListListViewItemCollection items;

        /// <summary>コンテンツサイズ</summary>
        public Size ContentSize { get; private set; }
        /// <summary>表示位置のパディング。コンテンツの端から表示端までの距離を指定する</summary>
        public Padding Padding
        {
            get => padding;
            set
            {
                padding = value;
                // Changing the padding only signals a refresh; the new value is applied to item
                // bounds on the next Layout call.
                EvRefreshed();
            }
        }

        public event Action EvRefreshed = () => { };
        public event Action EvContentSizeChanged = () => { };

        /// <summary>表示位置のパディング</summary>
        private Padding padding = new Padding(0, 0, 0, 1);


        /// <summary>コンストラクタ</summary>
        public LayerListListViewLayout(LayerListListViewItemCollection items)
        {
            this.items = items;
        }


        /// <summary>レイアウト更新。スクロールやアイテム追加削除、アイテムの状態変化で必要</summary>
        /// <param name="panelSize">枠のサイズ</param>
        public void Layout(Size panelSize)
        {
            // アイテム配置
            var y = padding.Top;
            // Items are stacked top to bottom in collection order, each placed under the previous
            // item's bottom margin.
            for (int i = 0; i < items.Count; i++)
            {
                var item = items.GetInterfaceItem(i);
                var x = padding.Left;
                // Example: with Padding.Top 0, a margin of 2 above and below, and height 20, the
                // first item gets Y 2 and y moves on to 24.
                var itemY = y + item.StateBase.Margin.Top;
                // Every item is as wide as the panel, starting at Padding.Left.
                var w = panelSize.Width;
                var h = item.StateBase.Height;
                item.StateBase.Bounds = new Rectangle(x, itemY, w, h);
                y += item.StateBase.Height + item.StateBase.Margin.Vertical;
            }

            // コンテンツサイズ更新
            var contentSize = new Size(panelSize.Width, y + padding.Bottom);
            // The content-size event fires only on a real change, so a layout pass that changes
            // nothing does not trigger scroll updates.
            if (contentSize != ContentSize)
            {
                ContentSize = contentSize;
                EvContentSizeChanged();
            }

            // A refresh is raised on every pass, even when the content size is unchanged.
            EvRefreshed();
        }

        /// <summary>エクスプローラ移動区切り点を取得する</summary>
        public LayerListListViewMoveToState GetMoveToState(Point location)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                // The first item whose bottom lies below the pointer is the target, so a pointer
                // in a margin gap is matched to the item after the gap.
                if (location.Y < item.StateBase.Bounds.Bottom)
                {
                    // True when the pointer is at or past the item's Middle.
                    var isUpperHalf = item.StateBase.Middle <= location.Y;
                    // This is the central half of the item; for Y 100 and Height 40 it covers 110
                    // to 129.
                    var isInMiddle = item.StateBase.Y + item.StateBase.Height / 4 <= location.Y && location.Y < (item.StateBase.Y + item.StateBase.Height * 3 / 4);
                    if (item.IsFolder)
                    {
                        // A folder takes the item "into" itself when the pointer is in its central
                        // band, or in its Middle-or-later part while the folder is open.
                        if (isInMiddle || (isUpperHalf && item.IsOpen))
                        {
                            return new LayerListListViewMoveToState(i, LayerListMoveToPosition.Into);
                        }
                    }
                    if (isUpperHalf)
                    {
                        return new LayerListListViewMoveToState(i, LayerListMoveToPosition.After);
                    }
                    else
                    {
                        return new LayerListListViewMoveToState(i, LayerListMoveToPosition.Before);
                    }

                }
            }
            // If the pointer is below every item, or the list is empty, the target is "before" an
            // index equal to Count, one past the end.
            return new LayerListListViewMoveToState(items.Count, LayerListMoveToPosition.Before);
        }
    }

    /// <summary>状態</summary>
    internal struct LayerListListViewMoveToState
    {
        /// <summary>インデックス</summary>
        public int Index { get; }
        public LayerListMoveToPosition Position { get; }

        /// <summary>コンストラクタ</summary>
        public LayerListListViewMoveToState(int index, LayerListMoveToPosition position)
        {
            Index = index;
            Position = position;
        }
    }

    /// <summary>エクスプローラ移動区切り位置ポインタ</summary>
    internal class LayerListListViewMoveToPointer
    {
        public event Action EvChanged = () => { };

        /// <summary>状態</summary>
        private LayerListListViewMoveToState state;

        public bool Enabled => state.Position != LayerListMoveToPosition.None;
        public int Index => state.Index;
        public LayerListMoveToPosition Position => state.Position;


        /// <summary>設定</summary>
        public void Set(LayerListListViewMoveToState state)
        {
            // The struct is compared field by field, so setting the same index and position again
            // raises no event.
            if (!EqualityComparer<LayerListListViewMoveToState>.Default.Equals(this.state, state))
            {
                this.state = state;
                EvChanged();
            }
        }
        /// <summary>無効化する</summary>
        public void Disable()
        {
            if (state.Position != LayerListMoveToPosition.None)
            {
                // Index -1 with Position None is the disabled state that Enabled reports as false.
                state = new LayerListListViewMoveToState(-1, LayerListMoveToPosition.None);
                EvChanged();
            }
        }
    }
}
