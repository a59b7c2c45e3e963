namespace SpriteEditor
{
	/// <summary>
	/// Receives the list body's mouse input in content coordinates and asks the body for focus,
	/// repaints and auto-scrolling.
	/// </summary>
	internal interface IAdvancedListViewOperation
	{
		event Action EvFocus;
		event Action EvDefocus;
		event Action EvRefreshed;
		event Action<Point> EvAutoScroll;
		event Action EvAutoScrollEnd;

		void OnMouseDown(AdvancedListViewMouseEventArgs e);
		void OnMouseMove(AdvancedListViewMouseEventArgs e);
		void OnMouseDragMove(AdvancedListViewMouseEventArgs e);
		void OnMouseUp(AdvancedListViewMouseEventArgs e);
		void OnMouseCancel(MouseButtons button);
		void OnMouseEnter();
		void OnMouseLeave();
	}
}
