namespace SpriteEditor
{
	/// <summary>
	/// Places the items of a list view and reports the size of the content they cover.
	/// </summary>
	internal interface IAdvancedListViewLayout
	{
		Size ContentSize { get; }

		event Action EvRefreshed;
		event Action EvContentSizeChanged;

		void Layout(Size panelSize);
	}
}
