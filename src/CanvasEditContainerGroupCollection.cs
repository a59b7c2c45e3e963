/*
 * Keeps the canvas group panels of the container in a dictionary keyed by group id, and re-raises
 * the drag events of each held group's tab item collection as its own events. Add subscribes to a
 * group's collection and Remove unsubscribes, so a listener attached here sees drags from
 * whichever groups are currently held without tracking them itself. Groups are found by id, or by
 * scanning for the group whose tab collection holds an item's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor
{
    /// <summary>
    /// 内部にキャンパスグループを持つ、キャンバスグループのコンテナのコレクションです。
    /// </summary>
    internal class CanvasEditContainerGroupCollection
    {
        /// <summary>
        /// Each event starts with an empty handler, so the forwarding methods below can raise it
        /// without a null check even when nobody has subscribed.
        /// </summary>
        public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvItemDragStart = (a, b) => { };
        public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvItemDragMove = (a, b) => { };
        public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvItemDragEnd = (a, b) => { };
        public event Action<CanvasEditGroupTabListItem> EvItemDragCancel = (a) => { };

        /// <summary>
        /// This is the only store of groups; Count, the lookups and the item total all read from
        /// it.
        /// </summary>
        private Dictionary<CanvasGroupId, CanvasEditGroupPanel> groups = new Dictionary<CanvasGroupId, CanvasEditGroupPanel>();

        /// <summary>
        /// グループの数を取得します。
        /// </summary>
        public int Count => groups.Count;

        /// <summary>
        /// 全てのグループを取得します。
        /// </summary>
		public CanvasEditGroupPanel[] GetAllGroups()
        {
            return groups.Values.ToArray();
        }

        /// <summary>
        /// 指定したIDに対応するグループを取得します。
        /// </summary>
        public CanvasEditGroupPanel GetGroupById(CanvasGroupId id)
        {
            // The dictionary indexer throws KeyNotFoundException for an id that was never added or
            // has been removed.
            return groups[id];
        }

        /// <summary>
        /// 指定したタブアイテムを含むグループを取得します。
        /// </summary>
        public CanvasEditGroupPanel GetGroupByItem(CanvasEditGroupTabListItem item)
        {
            foreach (var group in groups.Values)
            {
                // Groups are checked one by one and matched by item id, not by reference; the
                // first group whose collection holds the id is returned.
                if (group.Collection.Contains(item.Id))
                {
                    return group;
                }
            }

            // Reached only when no held group contains the item, which includes the case where the
            // collection is empty.
            throw new SqException(61356);
        }

        /// <summary>
        /// 全グループが持つタブアイテムの数の合計を取得します。
        /// </summary>
        public int GetTotalItemCount()
        {
            // Sums the tab counts over all groups; the container layout's GetTarget uses this to
            // detect a single group holding a single tab.
            return groups.Sum(x => x.Value.Collection.Count);
        }

        /// <summary>
        /// グループを追加します。
        /// </summary>
        public void Add(CanvasGroupId id, CanvasEditGroupPanel group)
        {
            // A duplicate id makes Dictionary.Add throw ArgumentException.
            setGroupEvents(group);

            groups.Add(id, group);
        }

        /// <summary>
        /// グループを削除します。
        /// </summary>
        public void Remove(CanvasGroupId id)
        {
            // Handlers are detached before the entry is dropped, so drags in the removed group
            // stop reaching this collection's listeners; an unknown id throws from the indexer
            // before anything changes.
            removeGroupEvents(groups[id]);

            groups.Remove(id);
        }

        private void setGroupEvents(CanvasEditGroupPanel group)
        {
            group.Collection.EvItemDragStart += onItemDragStart;
            group.Collection.EvItemDragMove += onItemDragMove;
            group.Collection.EvItemDragEnd += onItemDragEnd;
            group.Collection.EvItemDragCancel += onItemDragCancel;
        }

        private void removeGroupEvents(CanvasEditGroupPanel group)
        {
            group.Collection.EvItemDragStart -= onItemDragStart;
            group.Collection.EvItemDragMove -= onItemDragMove;
            group.Collection.EvItemDragEnd -= onItemDragEnd;
            group.Collection.EvItemDragCancel -= onItemDragCancel;
        }

        /// <summary>
        /// The four handlers re-raise the group's event unchanged, passing the dragged item and the
        /// drag state straight through.
        /// </summary>
        private void onItemDragStart(CanvasEditGroupTabListItem sender, IReadOnlyDragAndDrop drag)
        {
            EvItemDragStart(sender, drag);
        }

        private void onItemDragMove(CanvasEditGroupTabListItem sender, IReadOnlyDragAndDrop drag)
        {
            EvItemDragMove(sender, drag);
        }

        private void onItemDragEnd(CanvasEditGroupTabListItem sender, IReadOnlyDragAndDrop drag)
        {
            EvItemDragEnd(sender, drag);
        }

        private void onItemDragCancel(CanvasEditGroupTabListItem sender)
        {
            EvItemDragCancel(sender);
        }
    }
}
