/*
 * A generic list of list view items that keeps the collection's refresh relay subscribed to the
 * items it holds. Adding an item passes it through SetItemSettings, removing one passes it through
 * RemoveItemSettings, and each mutating method ends by raising EvChanged.
 */
namespace SpriteEditor
{
	internal abstract class AdvancedListViewItemCollection<T> : IAdvancedListViewItemCollection
		where T : IAdvancedListViewItem
	{
		public AdvancedListViewCollectionItemActionBase ItemActionBase { get; }
		public event Action EvChanged = () => { };

		public int Count => Items.Count;
		public T this[int index] => Items[index];

		protected List<T> Items = new List<T>();

		public AdvancedListViewItemCollection()
		{
			this.ItemActionBase = new AdvancedListViewCollectionItemActionBase();
		}

		public T[] ToArray() => Items.ToArray();
		public IAdvancedListViewItem GetInterfaceItem(int index) => Items[index];
		public IAdvancedListViewItem[] ToInterfaceArray() => Items.Cast<IAdvancedListViewItem>().ToArray();

		public void Reset(IEnumerable<T> _items)
		{
			// Old items are unsubscribed before the clear, so no dropped item keeps raising
			// refreshes into the relay.
			foreach (var item in Items) RemoveItemSettings(item);
			Items.Clear();
			foreach (var item in _items) SetItemSettings(item);

			Items.AddRange(_items);
			EvChanged();
		}

		public void Clear()
		{
			foreach (var item in Items) RemoveItemSettings(item);
			Items.Clear();
			EvChanged();
		}

		public void AddRange(IEnumerable<T> _items)
		{
			foreach (var item in _items) SetItemSettings(item);
			Items.AddRange(_items);
			EvChanged();
		}

		public void Add(T item)
		{
			SetItemSettings(item);
			Items.Add(item);
			EvChanged();
		}

		public void Insert(int index, T item)
		{
			SetItemSettings(item);
			Items.Insert(index, item);
			EvChanged();
		}

		public void Remove(T item)
		{
			RemoveItemSettings(item);
			Items.Remove(item);
			EvChanged();
		}

		public int IndexOf(T item) => Items.IndexOf(item);

		/// <summary>
		/// Overrides should call the base method, or the item's refreshes no longer reach
		/// ItemActionBase.
		/// </summary>
		protected virtual void SetItemSettings(T item)
		{
			ItemActionBase.SetItemAction(item.ActionBase);
		}

		protected virtual void RemoveItemSettings(T item)
		{
			ItemActionBase.RemoveItemAction(item.ActionBase);
		}
	}
}
