/*
 * Paints a list view in layers from back to front. Items with ZIndex up to 0 go first, then the
 * outer frame, then items with ZIndex 1 or more on top of it. After them come the edge lines that
 * appear when content is scrolled past an end, the move-to cursor, and, for a disabled body, a
 * translucent veil. Items are drawn at their content positions minus the scroll offset. A change
 * to the move-to pointer raises EvRefreshed so that the view can repaint.
 */
using System;
using System.Linq;

namespace SpriteEditor;

internal class StandardListViewPainter : IAdvancedListViewPainter
{
    public event Action EvRefreshed = () => { };

    public NztkColor BaseColor { get; set; }
    public NztkColor CursorColor { get; set; }

    private IAdvancedListViewItemCollection items;
    private StandardListViewMoveToPointer moveToPointer;

    public StandardListViewPainter(IAdvancedListViewItemCollection items, StandardListViewMoveToPointer moveToPointer)
    {
        this.items = items;
        this.moveToPointer = moveToPointer;
        moveToPointer.EvChanged += onMoveToPointerChanged;
    }

    public void Paint(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        // The order matters: raised items cover the frame, while the scroll edge lines and the
        // cursor stay visible above every item.
        paintLowerItems(e, scroll);
        paintLowerBorder(e, scroll);
        paintUpperItems(e, scroll);
        paintUpperBorder(e, scroll);
        paintMoveToCursor(e, scroll);
        if (!e.BodyEnabled) paintDisabled(e, scroll);
    }

    private void paintLowerItems(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        // The two filters, ZIndex of 0 or less and ZIndex of 1 or more, together cover every
        // integer, so each item is painted exactly once.
        var ar = items.ToInterfaceArray()
            .Where(x => x.StateBase.ZIndex <= 0)
            .OrderBy(x => x.StateBase.ZIndex);
        paintItems(e, scroll, ar);
    }

    private void paintUpperItems(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        var ar = items.ToInterfaceArray()
            .Where(x => x.StateBase.ZIndex >= 1)
            .OrderBy(x => x.StateBase.ZIndex);
        paintItems(e, scroll, ar);
    }

    private void paintItems(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll, IOrderedEnumerable<IAdvancedListViewItem> items)
    {
        foreach (var item in items)
        {
            System.Drawing.Rectangle b = new System.Drawing.Rectangle(
                item.StateBase.X - scroll.X, item.StateBase.Y - scroll.Y,
                item.StateBase.Width, item.StateBase.Height);
            item.Paint(e, b);
        }
    }

    private void paintLowerBorder(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        using (var pen = new System.Drawing.Pen(e.BodyStyle.Border.ToColor(), 1))
        {
            if (e.IsScrollBarShown)
            {
                // When the scrollbar is shown, the right edge is drawn at x = Width, one column
                // past the body's last pixel, so only the left, top and bottom lines fall inside
                // it.
                e.Graphics.DrawRectangle(pen, 0, 0, e.BodySize.Width, e.BodySize.Height - 1);
            }
            else
            {
                e.Graphics.DrawRectangle(pen, 0, 0, e.BodySize.Width - 1, e.BodySize.Height - 1);
            }
        }
    }

    private void paintUpperBorder(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        using (var pen = new System.Drawing.Pen(e.BodyStyle.Border.ToColor(), 1))
        {
            // A top or bottom line appears only while content is scrolled away from that end, and
            // marks the cut-off edge.
            if (!e.IsScrollTop) e.Graphics.DrawLine(pen, 0, 0, e.BodySize.Width - 1, 0);
            if (!e.IsScrollBottom) e.Graphics.DrawLine(pen, 0, e.BodySize.Height - 1, e.BodySize.Width - 1, e.BodySize.Height - 1);
        }
    }

    private void paintMoveToCursor(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        var a = e.Graphics;
        a.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

        if (moveToPointer.Enabled)
        {
            using (var pen = new System.Drawing.Pen(CursorColor.ToColor(), 2))
            {
                if (moveToPointer.Index < 0)
                {
                    // A negative index draws the line across the full width near the top of the
                    // content.
                    int y = 1 - scroll.Y;
                    a.DrawLine(pen, 0, y, e.BodySize.Width, y);
                }
                else if (moveToPointer.Index >= items.Count)
                {
                    var item = items.GetInterfaceItem(items.Count - 1);
                    // Clamping to the content height keeps a line after the last item inside the
                    // scrolled content.
                    int y = Nztk.Min(e.ContentSize.Height, item.StateBase.Bounds.Bottom) - scroll.Y;
                    a.DrawLine(pen, item.StateBase.Bounds.Left + 1, y, item.StateBase.Bounds.Right - 1, y);
                }
                else
                {
                    var item = items.GetInterfaceItem(moveToPointer.Index);
                    if (moveToPointer.Position == StandardListViewMoveToPosition.Before)
                    {
                        // Drawing one pixel below the item's top, and never above y = 1, keeps the
                        // 2-pixel pen from being clipped at the content's top. For example, Y = 40
                        // with a scroll of 10 gives 31.
                        int y = Nztk.Max(1, item.StateBase.Y + 1) - scroll.Y;
                        a.DrawLine(pen, item.StateBase.Bounds.Left + 1, y, item.StateBase.Bounds.Right - 1, y);
                    }
                    else if (moveToPointer.Position == StandardListViewMoveToPosition.After)
                    {
                        int y = Nztk.Min(e.ContentSize.Height, item.StateBase.Bounds.Bottom) - scroll.Y;
                        a.DrawLine(pen, item.StateBase.Bounds.Left + 1, y, item.StateBase.Bounds.Right - 1, y);
                    }
                }
            }
        }
    }

    private void paintDisabled(AdvancedListViewPaintEventArgs e, System.Drawing.Point scroll)
    {
        var graphics = e.Graphics;
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

        // The veil's alpha is 255 minus DisabledOpacity. For example, a DisabledOpacity of 155
        // lays the base color over the clip area at alpha 100.
        using (var brush = new System.Drawing.SolidBrush(
            System.Drawing.Color.FromArgb(255 - e.BodyStyle.DisabledOpacity,
            BaseColor.R, BaseColor.G, BaseColor.B)))
        {
            graphics.FillRectangle(brush, e.ClipRectangle);
        }
    }

    private void onMoveToPointerChanged()
    {
        EvRefreshed();
    }
}
