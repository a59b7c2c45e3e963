/*
 * Routes list-view mouse input to items and turns it into hover, focus and auto-scroll events. Hit
 * tests pick the item with the highest ZIndex under the pointer and pass it coordinates relative
 * to the item. A press grabs the hit item. Until release or cancel, hover tracking pauses and drag
 * moves go only to the grabbed item. Dragging near the top or bottom of the visible body raises
 * scroll steps whose speed grows with the distance into the margin.
 */
using System;
using System.Linq;

namespace SpriteEditor;

internal class StandardListViewOperation : IAdvancedListViewOperation
{
    public event Action EvFocus = () => { };
    public event Action EvDefocus = () => { };
    public event Action EvRefreshed = () => { };
    public event Action<System.Drawing.Point> EvAutoScroll = (a) => { };
    public event Action EvAutoScrollEnd = () => { };

    public event Action EvMouseEnter = () => { };
    public event Action EvMouseLeave = () => { };
    public event Action<IAdvancedListViewItem> EvMouseEnterItem = (a) => { };
    public event Action<IAdvancedListViewItem> EvMouseLeaveItem = (a) => { };

    public event Action<IAdvancedListViewItem> EvMouseEnterItems = (a) => { };
    public event Action<IAdvancedListViewItem> EvMouseLeaveItems = (a) => { };
    public event Action<IAdvancedListViewItem, IAdvancedListViewItem> EvMouseMoveBetweenItems = (a, b) => { };

    /// <summary>
    /// The margin is in unscaled pixels and is multiplied by the event's DpiScale before use.
    /// </summary>
    private const int AUTO_SCROLL_MARGIN = 24;

    private IAdvancedListViewItemCollection collection;
    private IAdvancedListViewItem? hoveringItem = null;
    private IAdvancedListViewItem? grabbingItem = null;

    private bool isAutoScrolling = false;
    /// <summary>
    /// The constructor's default of true overrides this field's initial false.
    /// </summary>
    private bool focusable = false;

    public StandardListViewOperation(IAdvancedListViewItemCollection collection, bool focusable = true)
    {
        this.collection = collection;
        this.focusable = focusable;
    }

    private IAdvancedListViewItem? getTarget(AdvancedListViewMouseEventArgs e)
    {
        // Highest ZIndex first, so the topmost of any overlapping items wins. Items with equal
        // ZIndex keep their collection order, because OrderByDescending is stable. The result is
        // null when no bounds contain the point.
        var i = collection.ToInterfaceArray().OrderByDescending(x => x.StateBase.ZIndex);
        foreach (var item in i)
        {
            if (item.StateBase.Bounds.Contains(e.Location))
            {
                return item;
            }
        }
        return null;
    }

    private AdvancedListViewMouseEventArgs createArgs(IAdvancedListViewItem target, AdvancedListViewMouseEventArgs e)
    {
        // Moves the point into the item's own coordinates. For example, a pointer at (50, 130)
        // over an item at (10, 100) becomes (40, 30).
        return new AdvancedListViewMouseEventArgs(
            new System.Drawing.Point(e.X - target.StateBase.X, e.Y - target.StateBase.Y),
            e.Button,
            e.Clicks,
            e.ModifierKeys,
            e.BodySize,
            e.Scroll,
            e.DpiScale);
    }

    private void setAutoScroll(System.Drawing.Point movement)
    {
        isAutoScrolling = true;
        EvAutoScroll(movement);
    }

    private void stopAutoScroll()
    {
        if (isAutoScrolling)
        {
            isAutoScrolling = false;
            EvAutoScrollEnd();
        }
    }

    public void OnMouseDown(AdvancedListViewMouseEventArgs e)
    {
        // A second press while an item is already grabbed is ignored.
        if (grabbingItem == null)
        {
            var target = getTarget(e);
            if (target != null)
            {
                grabbingItem = target;
                // The item's return value decides focus only when the view is focusable.
                // Otherwise, and on a press over empty space, the view is defocused.
                bool r = target.MouseEvents.MouseDown(createArgs(target, e));
                if (focusable)
                {
                    if (r)
                    {
                        EvFocus();
                    }
                    else
                    {
                        EvDefocus();
                    }
                }
                else
                {
                    EvDefocus();
                }
            }
            else
            {
                EvDefocus();
            }
        }
    }

    public void OnMouseMove(AdvancedListViewMouseEventArgs e)
    {
        if (grabbingItem == null)
        {
            var target = getTarget(e);
            if (target != null)
            {
                // When the hovered item changes from A to B, the events run as LeaveItem(A),
                // EnterItem(B), then MoveBetweenItems(A, B). Coming from no item, they run as
                // EnterItems(B) and then EnterItem(B).
                if (hoveringItem != target)
                {
                    if (hoveringItem != null)
                    {
                        EvMouseLeaveItem(hoveringItem);
                        hoveringItem.MouseEvents.MouseLeave();
                    }
                    else
                    {
                        EvMouseEnterItems(target);
                    }
                    EvMouseEnterItem(target);
                    target.MouseEvents.MouseEnter();

                    if (hoveringItem != null)
                    {
                        EvMouseMoveBetweenItems(hoveringItem, target);
                    }
                }
                // The item receives every move, even when the hover target did not change.
                target.MouseEvents.MouseMove(createArgs(target, e));
                hoveringItem = target;
            }
            else
            {
                // EvMouseLeaveItems fires only when the pointer goes from an item to empty space,
                // after the item's own leave.
                if (hoveringItem != null)
                {
                    EvMouseLeaveItem(hoveringItem);
                    hoveringItem.MouseEvents.MouseLeave();
                    EvMouseLeaveItems(hoveringItem);
                    hoveringItem = null;
                }
            }
        }
    }

    public void OnMouseDragMove(AdvancedListViewMouseEventArgs e)
    {
        int marginDpi = Nztk.RoundI(AUTO_SCROLL_MARGIN * e.DpiScale);
        if (grabbingItem != null)
        {
            grabbingItem.MouseEvents.MouseDragMove(createArgs(grabbingItem, e));

            // e.Y - e.Scroll.Y is the pointer's height inside the visible body. With a margin of
            // 24 at scale 1, a pointer 8 px from the top gives (24 - 8) / 4 = 4, which scrolls by
            // (0, -4). A pointer far above the body is clamped to 24.
            if (e.Y - e.Scroll.Y < marginDpi)
            {
                int vel = marginDpi - (e.Y - e.Scroll.Y);
                vel = Nztk.Clamp(vel / (4), 1, AUTO_SCROLL_MARGIN);
                setAutoScroll(new System.Drawing.Point(0, -vel));
            }
            else if (e.Y - e.Scroll.Y >= e.BodySize.Height - marginDpi)
            {
                // For example, with a body 200 high, a pointer at 190 gives 190 - 176 = 14, and 14
                // / 4 = 3, which scrolls down by 3.
                int vel = (e.Y - e.Scroll.Y) - (e.BodySize.Height - marginDpi);
                vel = Nztk.Clamp(vel / (4), 1, AUTO_SCROLL_MARGIN);
                setAutoScroll(new System.Drawing.Point(0, vel));
            }
            else
            {
                // stopAutoScroll raises EvAutoScrollEnd only if scrolling was active, so moving
                // inside the margins does not repeat the event.
                stopAutoScroll();
            }
        }
    }

    public void OnMouseUp(AdvancedListViewMouseEventArgs e)
    {
        if (grabbingItem != null)
        {
            // The release goes to the grabbed item wherever the pointer is. Hover state is updated
            // only on the next plain move.
            grabbingItem.MouseEvents.MouseUp(createArgs(grabbingItem, e));
            grabbingItem = null;
            stopAutoScroll();
        }
    }

    public void OnMouseCancel(System.Windows.Forms.MouseButtons button)
    {
        if (grabbingItem != null)
        {
            grabbingItem.MouseEvents.MouseCancel(button);
            grabbingItem = null;
            stopAutoScroll();
        }
    }

    public void OnMouseEnter()
    {
        EvMouseEnter();
    }

    public void OnMouseLeave()
    {
        // The leave events for the hovered item come before the view-level EvMouseLeave.
        if (hoveringItem != null)
        {
            EvMouseLeaveItem(hoveringItem);
            hoveringItem.MouseEvents.MouseLeave();
            EvMouseLeaveItems(hoveringItem);
            hoveringItem = null;
        }
        EvMouseLeave();
    }
}
