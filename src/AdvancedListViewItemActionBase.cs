/*
 * Relays item refreshes: each item's action object raises EvRefreshed with its own item, and the
 * collection-level object subscribes to any number of these and re-raises them as a single event.
 * Each SetItemAction needs a matching RemoveItemAction, or the item keeps reporting.
 */
namespace SpriteEditor
{
	internal class AdvancedListViewItemActionBase
	{
		private IAdvancedListViewItem item;
		public event Action<IAdvancedListViewItem> EvRefreshed = (_) => { };

		public AdvancedListViewItemActionBase(IAdvancedListViewItem item)
		{
			this.item = item;
		}

		public void Refreshed() => EvRefreshed(item);
	}

	internal class AdvancedListViewCollectionItemActionBase
	{
		public event Action<IAdvancedListViewItem> EvRefreshed = (_) => { };

		public void SetItemAction(AdvancedListViewItemActionBase itemAction)
		{
			itemAction.EvRefreshed += onItemActionRefreshed;
		}

		public void RemoveItemAction(AdvancedListViewItemActionBase itemAction)
		{
			itemAction.EvRefreshed -= onItemActionRefreshed;
		}

		private void onItemActionRefreshed(IAdvancedListViewItem sender)
		{
			EvRefreshed(sender);
		}
	}
}
