namespace SpriteEditor
{
	/// <summary>
	/// Non-generic view of an item collection, shared by layout, operation, painter and body.
	/// </summary>
	internal interface IAdvancedListViewItemCollection
	{
		int Count { get; }
		AdvancedListViewCollectionItemActionBase ItemActionBase { get; }
		event Action EvChanged;

		IAdvancedListViewItem GetInterfaceItem(int index);
		IAdvancedListViewItem[] ToInterfaceArray();
	}
}
