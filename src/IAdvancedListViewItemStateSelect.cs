namespace SpriteEditor
{
	/// <summary>
	/// Focus and selection flags of a single-selection item.
	/// </summary>
	internal interface IAdvancedListViewItemStateSelect
	{
		bool Focused { get; set; }
		bool Selected { get; set; }

		event Action EvFocusedChanged;
		event Action EvSelectedChanged;
	}
}
