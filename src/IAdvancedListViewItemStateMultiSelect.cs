namespace SpriteEditor
{
	/// <summary>
	/// Focus, selection and check flags of a multi-selection item.
	/// </summary>
	internal interface IAdvancedListViewItemStateMultiSelect
	{
		bool Focused { get; set; }
		bool Selected { get; set; }
		bool Checked { get; set; }

		event Action EvFocusedChanged;
		event Action EvSelectedChanged;
		event Action EvCheckedChanged;
	}
}
