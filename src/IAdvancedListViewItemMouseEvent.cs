namespace SpriteEditor
{
	/// <summary>
	/// A hit region inside an item. Locations are relative to the item's origin.
	/// </summary>
	internal interface IAdvancedListViewItemMouseEvent
	{
		Rectangle Bounds { get; set; }
		bool Enabled { get; set; }
		MouseButtons MouseButtons { get; set; }

		/// <summary>
		/// True when the region takes move, enter and leave events while no button is pressed.
		/// </summary>
		bool CanCallNoButtonEvent { get; }

		/// <summary>
		/// Returns true when the press claims focus for the list.
		/// </summary>
		bool MouseDown(AdvancedListViewMouseEventArgs e);
		void MouseMove(AdvancedListViewMouseEventArgs e);
		void MouseDragMove(AdvancedListViewMouseEventArgs e);
		void MouseUp(AdvancedListViewMouseEventArgs e);
		void MouseCancel(MouseButtons button);
		void MouseEnter();
		void MouseLeave();
	}
}
