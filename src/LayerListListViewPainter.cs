/*
 * Paints the layer list in layers: items with ZIndex 0 or lower, the outer border, items with
 * ZIndex 1 or higher, the edge lines, then the move-target cursor. A grey wash is added on top
 * when the body is disabled. Item bounds come from the layout, and scroll is subtracted so content
 * coordinates become body coordinates. The painter subscribes to the shared move-to pointer and
 * forwards its changes as EvRefreshed, so the view repaints when the drop target moves.
 */
using SpriteEditor.ViewModel;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class LayerListListViewPainter : IAdvancedListViewPainter
    {
        private LayerListListViewItemCollection items;
        private LayerListListViewMoveToPointer moveToPointer;

        public event Action EvRefreshed = () => { };

        /// <summary>無効化時に重ねる色</summary>
        public BrabeniaColor BaseColor { get; set; }
        /// <summary>移動先カーソルの色</summary>
        public BrabeniaColor CursorColor { get; set; }

        /// <summary>コンストラクタ</summary>
        public LayerListListViewPainter(LayerListListViewItemCollection items, LayerListListViewMoveToPointer moveToPointer)
        {
            this.items = items;
            this.moveToPointer = moveToPointer;
            moveToPointer.EvChanged += onMoveToPointerChanged;
        }


        /// <summary>描画</summary>
        public void Paint(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            // The order matters: raised items (ZIndex 1 or higher) are painted after the border so
            // they can cover it.
            paintLowerItems(e, scroll);
            paintLowerBorder(e, scroll);

            paintUpperItems(e, scroll);
            paintUpperBorder(e, scroll);
            paintMoveToCursor(e, scroll);

            if (!e.BodyEnabled)
            {
                paintDisabled(e, scroll);
            }
        }

        private void paintLowerItems(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // OrderBy is stable, so items with the same ZIndex are painted in collection order,
            // and higher ZIndex values end up on top.
            var layerCursors = items.ToInterfaceArray().Where(x => x.StateBase.ZIndex <= 0).OrderBy(x => x.StateBase.ZIndex);
            paintItems(e, scroll, layerCursors);
        }
        private void paintUpperItems(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            var layerCursors = items.ToInterfaceArray().Where(x => x.StateBase.ZIndex >= 1).OrderBy(x => x.StateBase.ZIndex);
            paintItems(e, scroll, layerCursors);
        }
        private void paintItems(AdvancedListViewPaintEventArgs e, Point scroll, IOrderedEnumerable<IAdvancedListViewItem> items)
        {
            foreach (var item in items)
            {
                // Items are given scroll-adjusted rectangles, so each item paints in body
                // coordinates.
                var bounds = new Rectangle(item.StateBase.X - scroll.X, item.StateBase.Y - scroll.Y, item.StateBase.Width, item.StateBase.Height);
                item.Paint(e, bounds);
            }
        }

        private void paintLowerBorder(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            using var pen = new Pen(e.BodyStyle.Border!.ToColor(), 1f);

            // スクロールバーの表示有無で描画を切り替える
            if (e.IsScrollBarShown)
            {
                // With the scroll bar shown, the right edge is placed at x = Width, one pixel past
                // the last column. Without it, the edge sits at Width - 1, inside the body.
                e.Graphics.DrawRectangle(pen, 0, 0, e.BodySize.Width, e.BodySize.Height - 1);
            }
            else
            {
                e.Graphics.DrawRectangle(pen, 0, 0, e.BodySize.Width - 1, e.BodySize.Height - 1);
            }
        }
        private void paintUpperBorder(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            using var pen = new Pen(e.BodyStyle.Border!.ToColor(), 1f);
            // Top and bottom lines are drawn after the raised items, and only while content is
            // scrolled out of view past that edge.
            if (!e.IsScrollTop)
            {
                e.Graphics.DrawLine(pen, 0, 0, e.BodySize.Width - 1, 0);
            }
            if (!e.IsScrollBottom)
            {
                e.Graphics.DrawLine(pen, 0, e.BodySize.Height - 1, e.BodySize.Width - 1, e.BodySize.Height - 1);
            }
        }
        private void paintMoveToCursor(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.None;
            if (moveToPointer.Enabled)
            {
                using var pen = new Pen(CursorColor.ToColor(), 2);
                // An index at or past Count is the "after the last item" target, so the line is
                // drawn at the bottom of the last item.
                if (moveToPointer.Index >= items.Count)
                {
                    var item = items.GetInterfaceItem(items.Count - 1);
                    var y2 = Brabenia.Min(e.ContentSize.Height, item.StateBase.Bounds.Bottom) - scroll.Y;
                    g.DrawLine(pen, item.StateBase.Bounds.Left, y2, item.StateBase.Bounds.Right, y2);
                }
                else
                {
                    var item = items[moveToPointer.Index];
                    // The line is indented by the item's depth shift and never starts left of x =
                    // 1.
                    var x = Brabenia.Max(1, item.DepthShiftX + item.StateBase.Bounds.Left);
                    var x2 = e.BodySize.Width - 1;
                    if (moveToPointer.Position == LayerListMoveToPosition.Before)
                    {
                        // Y is moved down one pixel and kept at 1 or more before scrolling is
                        // applied, so at the top of the content the 2-pixel line stays off the
                        // border.
                        var y = Brabenia.Max(1, item.StateBase.Y + 1) - scroll.Y;
                        g.DrawLine(pen, x, y, x2, y);
                    }
                    else if (moveToPointer.Position == LayerListMoveToPosition.After)
                    {
                        // The line is capped at the content height, so the last item's line does
                        // not fall below the content.
                        var y = Brabenia.Min(e.ContentSize.Height, item.StateBase.Bounds.Bottom) - scroll.Y;
                        g.DrawLine(pen, x, y, x2, y);
                    }
                    else if (moveToPointer.Position == LayerListMoveToPosition.Into)
                    {
                        var y = Brabenia.Max(1, item.StateBase.Y + 1) - scroll.Y;
                        var h = item.StateBase.Height - 1;
                        // "Into" outlines the whole folder row from the indent to the right edge
                        // instead of drawing a line.
                        g.DrawRectangle(pen, x, y, x2 - x, h);
                    }
                }
            }
        }

        private void paintDisabled(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            e.Graphics.SmoothingMode = SmoothingMode.None;
            // A higher DisabledOpacity gives a more transparent wash; for example, 200 gives alpha
            // 55 over the body in BaseColor.
            using var brush = new SolidBrush(Color.FromArgb(255 - e.BodyStyle.DisabledOpacity, BaseColor.R, BaseColor.G, BaseColor.B));
            e.Graphics.FillRectangle(brush, 0, 0, e.BodySize.Width, e.BodySize.Height);
        }

        private void onMoveToPointerChanged()
        {
            EvRefreshed();
        }
    }
}
