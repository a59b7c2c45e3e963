namespace SpriteEditor
{
	/// <summary>
	/// Selection flag of a single-selection item.
	/// </summary>
	internal interface IAdvancedListViewItemStateSelect
	{
		bool Selected { get; set; }
	}
}
