/*
 * Turns gestures on single items into events that name the item, and gathers those events from
 * many items in one place. Each item-level class keeps the item it was built with. When one of its
 * methods is called, it raises the matching event with that item as the first argument. Each
 * collection-level class subscribes its own handlers to an item-level instance in SetItemAction
 * and re-raises every event with the same arguments. A listener on the collection therefore hears
 * every registered item and can tell them apart by the sender. To detach those handlers,
 * RemoveItemAction must get the same instance that was passed to SetItemAction.
 */
using OpenTK;
using System;

namespace SpriteEditor
{
    /// <summary>
    /// Raised by whatever tracks a drag over one item; the item given to the constructor is
    /// reported as the sender of every event.
    /// </summary>
    internal class AdvancedListViewItemActionDrag
    {
        /// <summary>
        /// Set once in the constructor and sent with each event; a null passed in here reaches
        /// listeners as a null sender.
        /// </summary>
        IAdvancedListViewItem item;

        /// <summary>
        /// Every event starts with an empty handler, so the raise methods below call them directly
        /// with no null check, even when nothing else has subscribed.
        /// </summary>
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop> EvDragStart = (a, b) => { };
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop> EvDragMove = (a, b) => { };
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop> EvDragEnd = (a, b) => { };
        public event Action<IAdvancedListViewItem> EvDragCancel = (a) => { };

        public AdvancedListViewItemActionDrag(IAdvancedListViewItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// Start, move and end each carry the drag state; the order of these calls is left to the
        /// caller and is not checked here.
        /// </summary>
        public void DragStart(IReadOnlyDragAndDrop drag)
        {
            EvDragStart(item, drag);
        }

        public void DragMove(IReadOnlyDragAndDrop drag)
        {
            EvDragMove(item, drag);
        }

        public void DragEnd(IReadOnlyDragAndDrop drag)
        {
            EvDragEnd(item, drag);
        }

        /// <summary>
        /// Cancel carries only the item, with no drag state.
        /// </summary>
        public void DragCancel()
        {
            EvDragCancel(item);
        }
    }

    /// <summary>
    /// Collects drag events from any number of item drag actions and re-raises them through one set
    /// of events, with the original item as sender.
    /// </summary>
    internal class AdvancedListViewCollectionItemActionDrag
    {
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop> EvDragStart = (a, b) => { };
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop> EvDragMove = (a, b) => { };
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop> EvDragEnd = (a, b) => { };
        public event Action<IAdvancedListViewItem> EvDragCancel = (a) => { };

        /// <summary>
        /// Calling this twice with the same instance subscribes twice, so each event from that item
        /// would then be re-raised twice.
        /// </summary>
        public void SetItemAction(AdvancedListViewItemActionDrag itemAction)
        {
            itemAction.EvDragStart += onItemActionDragStart;
            itemAction.EvDragMove += onItemActionDragMove;
            itemAction.EvDragEnd += onItemActionDragEnd;
            itemAction.EvDragCancel += onItemActionDragCancel;
        }

        /// <summary>
        /// Removing a handler that was never added leaves an event unchanged, so calling this for
        /// an unregistered instance does nothing.
        /// </summary>
        public void RemoveItemAction(AdvancedListViewItemActionDrag itemAction)
        {
            itemAction.EvDragStart -= onItemActionDragStart;
            itemAction.EvDragMove -= onItemActionDragMove;
            itemAction.EvDragEnd -= onItemActionDragEnd;
            itemAction.EvDragCancel -= onItemActionDragCancel;
        }

        /// <summary>
        /// The sender forwarded here is the item the item action was built with, not this
        /// collection.
        /// </summary>
        private void onItemActionDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvDragStart(sender, drag);
        }

        private void onItemActionDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvDragMove(sender, drag);
        }

        public void onItemActionDragEnd(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvDragEnd(sender, drag);
        }

        public void onItemActionDragCancel(IAdvancedListViewItem sender)
        {
            EvDragCancel(sender);
        }
    }

    /// <summary>
    /// Same pattern as the drag action, but for two kinds of drag on one item: marquee selection
    /// and translation; only the select start carries two extra flags.
    /// </summary>
    internal class AdvancedListViewItemActionMarqueeSelect
    {
        IAdvancedListViewItem item;

        /// <summary>
        /// Unlike the drag events, these start out null and are raised with ?.Invoke, so raising
        /// one with no subscriber does nothing.
        /// </summary>
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop, bool, bool>? EvSelectDragStart;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvSelectDragMove;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvSelectDragEnd;
        public event Action<IAdvancedListViewItem>? EvSelectDragCancel;

        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvTranslateDragStart;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvTranslateDragMove;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvTranslateDragEnd;
        public event Action<IAdvancedListViewItem>? EvTranslateDragCancel;

        public AdvancedListViewItemActionMarqueeSelect(IAdvancedListViewItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// isAdd and isContiguous are passed through untouched for listeners to interpret.
        /// </summary>
        public void SelectDragStart(IReadOnlyDragAndDrop drag, bool isAdd, bool isContiguous)
        {
            EvSelectDragStart?.Invoke(item, drag, isAdd, isContiguous);
        }

        public void SelectDragMove(IReadOnlyDragAndDrop drag)
        {
            EvSelectDragMove?.Invoke(item, drag);
        }

        public void SelectDragEnd(IReadOnlyDragAndDrop drag)
        {
            EvSelectDragEnd?.Invoke(item, drag);
        }

        public void SelectDragCancel()
        {
            EvSelectDragCancel?.Invoke(item);
        }

        public void TranslateDragStart(IReadOnlyDragAndDrop drag)
        {
            EvTranslateDragStart?.Invoke(item, drag);
        }

        public void TranslateDragMove(IReadOnlyDragAndDrop drag)
        {
            EvTranslateDragMove?.Invoke(item, drag);
        }

        public void TranslateDragEnd(IReadOnlyDragAndDrop drag)
        {
            EvTranslateDragEnd?.Invoke(item, drag);
        }

        public void TranslateDragCancel()
        {
            EvTranslateDragCancel?.Invoke(item);
        }
    }

    /// <summary>
    /// Collection-side relay for marquee actions; it subscribes eight handlers to each item action
    /// and re-raises each event with the sender and the same arguments.
    /// </summary>
    internal class AdvancedListViewCollectionItemActionMarqueeSelect
    {
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop, bool, bool>? EvSelectDragStart;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvSelectDragMove;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvSelectDragEnd;
        public event Action<IAdvancedListViewItem>? EvSelectDragCancel;

        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvTranslateDragStart;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvTranslateDragMove;
        public event Action<IAdvancedListViewItem, IReadOnlyDragAndDrop>? EvTranslateDragEnd;
        public event Action<IAdvancedListViewItem>? EvTranslateDragCancel;

        /// <summary>
        /// Pair with RemoveItemAction on the same instance; each call adds one more subscription
        /// per event.
        /// </summary>
        public void SetItemAction(AdvancedListViewItemActionMarqueeSelect itemAction)
        {
            itemAction.EvSelectDragStart += onItemActionSelectDragStart;
            itemAction.EvSelectDragMove += onItemActionSelectDragMove;
            itemAction.EvSelectDragEnd += onItemActionSelectDragEnd;
            itemAction.EvSelectDragCancel += onItemActionSelectDragCancel;
            itemAction.EvTranslateDragStart += onItemActionTranslateDragStart;
            itemAction.EvTranslateDragMove += onItemActionTranslateDragMove;
            itemAction.EvTranslateDragEnd += onItemActionTranslateDragEnd;
            itemAction.EvTranslateDragCancel += onItemActionTranslateDragCancel;
        }

        public void RemoveItemAction(AdvancedListViewItemActionMarqueeSelect itemAction)
        {
            itemAction.EvSelectDragStart -= onItemActionSelectDragStart;
            itemAction.EvSelectDragMove -= onItemActionSelectDragMove;
            itemAction.EvSelectDragEnd -= onItemActionSelectDragEnd;
            itemAction.EvSelectDragCancel -= onItemActionSelectDragCancel;
            itemAction.EvTranslateDragStart -= onItemActionTranslateDragStart;
            itemAction.EvTranslateDragMove -= onItemActionTranslateDragMove;
            itemAction.EvTranslateDragEnd -= onItemActionTranslateDragEnd;
            itemAction.EvTranslateDragCancel -= onItemActionTranslateDragCancel;
        }

        /// <summary>
        /// The two flags go on in the same order they arrived.
        /// </summary>
        public void onItemActionSelectDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag, bool isAdd, bool isContiguous)
        {
            EvSelectDragStart?.Invoke(sender, drag, isAdd, isContiguous);
        }

        public void onItemActionSelectDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvSelectDragMove?.Invoke(sender, drag);
        }

        public void onItemActionSelectDragEnd(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvSelectDragEnd?.Invoke(sender, drag);
        }

        public void onItemActionSelectDragCancel(IAdvancedListViewItem sender)
        {
            EvSelectDragCancel?.Invoke(sender);
        }

        public void onItemActionTranslateDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvTranslateDragStart?.Invoke(sender, drag);
        }

        public void onItemActionTranslateDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvTranslateDragMove?.Invoke(sender, drag);
        }

        public void onItemActionTranslateDragEnd(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
        {
            EvTranslateDragEnd?.Invoke(sender, drag);
        }

        public void onItemActionTranslateDragCancel(IAdvancedListViewItem sender)
        {
            EvTranslateDragCancel?.Invoke(sender);
        }
    }

    /// <summary>
    /// Item-side click actions: exclusive select, switch check, contiguous check and context menu,
    /// each raised with the stored item.
    /// </summary>
    internal class AdvancedListViewItemActionSelect
    {
        IAdvancedListViewItem item;

        public event Action<IAdvancedListViewItem> EvExclusiveSelect = (a) => { };
        public event Action<IAdvancedListViewItem> EvSwitchCheck = (a) => { };
        public event Action<IAdvancedListViewItem> EvContiguousCheck = (a) => { };
        public event Action<IAdvancedListViewItem> EvShowContextMenu = (a) => { };

        public AdvancedListViewItemActionSelect(IAdvancedListViewItem item)
        {
            this.item = item;
        }

        public void ExclusiveSelect()
        {
            EvExclusiveSelect(item);
        }

        public void SwitchCheck()
        {
            EvSwitchCheck(item);
        }

        public void ContiguousCheck()
        {
            EvContiguousCheck(item);
        }

        public void ShowContextMenu()
        {
            EvShowContextMenu(item);
        }
    }

    /// <summary>
    /// Gathers the four click events from every registered select action into one set, so a single
    /// listener can handle selection for the whole list.
    /// </summary>
    internal class AdvancedListViewCollectionItemActionMultiSelection
    {
        public event Action<IAdvancedListViewItem> EvExclusiveSelect = (a) => { };
        public event Action<IAdvancedListViewItem> EvSwitchCheck = (a) => { };
        public event Action<IAdvancedListViewItem> EvContiguousCheck = (a) => { };
        public event Action<IAdvancedListViewItem> EvShowContextMenu = (a) => { };

        /// <summary>
        /// Subscribes four handlers; RemoveItemAction on the same instance detaches them again.
        /// </summary>
        public void SetItemAction(AdvancedListViewItemActionSelect itemAction)
        {
            itemAction.EvExclusiveSelect += onItemActionExclusiveSelect;
            itemAction.EvSwitchCheck += onItemActionSwitchCheck;
            itemAction.EvContiguousCheck += onItemActionContiguousCheck;
            itemAction.EvShowContextMenu += onItemActionShowContextMenu;
        }

        public void RemoveItemAction(AdvancedListViewItemActionSelect itemAction)
        {
            itemAction.EvExclusiveSelect -= onItemActionExclusiveSelect;
            itemAction.EvSwitchCheck -= onItemActionSwitchCheck;
            itemAction.EvContiguousCheck -= onItemActionContiguousCheck;
            itemAction.EvShowContextMenu -= onItemActionShowContextMenu;
        }

        private void onItemActionExclusiveSelect(IAdvancedListViewItem sender)
        {
            EvExclusiveSelect(sender);
        }

        private void onItemActionSwitchCheck(IAdvancedListViewItem sender)
        {
            EvSwitchCheck(sender);
        }

        private void onItemActionContiguousCheck(IAdvancedListViewItem sender)
        {
            EvContiguousCheck(sender);
        }

        private void onItemActionShowContextMenu(IAdvancedListViewItem sender)
        {
            EvShowContextMenu(sender);
        }
    }
}
