namespace SpriteEditor
{
	/// <summary>
	/// One item of an advanced list view: its layout state, refresh notice, mouse regions and
	/// painting.
	/// </summary>
	internal interface IAdvancedListViewItem
	{
		AdvancedListViewItemStateBase StateBase { get; }
		AdvancedListViewItemActionBase ActionBase { get; }
		AdvancedListViewItemMouseEventManager MouseEvents { get; }

		/// <summary>
		/// Paints the item into paintRect, which is its bounds already moved by the scroll
		/// offset.
		/// </summary>
		void Paint(AdvancedListViewPaintEventArgs e, Rectangle paintRect);
	}
}
