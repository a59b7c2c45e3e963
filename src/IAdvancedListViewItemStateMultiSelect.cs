namespace SpriteEditor
{
	/// <summary>
	/// Selection and check flags of a multi-selection item.
	/// </summary>
	internal interface IAdvancedListViewItemStateMultiSelect
	{
		bool Selected { get; set; }
		bool Checked { get; set; }
	}
}
