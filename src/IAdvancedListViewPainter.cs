namespace SpriteEditor
{
	/// <summary>
	/// Paints a list view body; scroll is the content offset in pixels.
	/// </summary>
	internal interface IAdvancedListViewPainter
	{
		event Action EvRefreshed;

		void Paint(AdvancedListViewPaintEventArgs e, Point scroll);
	}
}
