/*
 * Stacks items top to bottom, each at the full panel width and its own height, and reports the
 * total as ContentSize.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
	internal class HierarchicalListViewLayoutVertical : IAdvancedListViewLayout
	{
		public Size ContentSize { get; private set; }
		public event Action EvRefreshed = () => { };
		public event Action EvContentSizeChanged = () => { };

		public Padding Padding
		{
			get => padding;
			set
			{
				padding = value;
				EvRefreshed();
			}
		}
		/// <summary>
		/// The default top padding of -1 starts the first item one pixel higher.
		/// </summary>
		private Padding padding = new Padding(0,-1, 0, 0);

		private IAdvancedListViewItemCollection items;
		private bool isSuspending = false;

		public HierarchicalListViewLayoutVertical(IAdvancedListViewItemCollection items)
		{
			this.items = items;
		}

		public void Layout(Size panelSize)
		{
			var ty = padding.Top;
			for (int i = 0; i < items.Count; i++)
			{
				var item = items.GetInterfaceItem(i);
				item.StateBase.Bounds = new Rectangle(
					padding.Left,
					ty + item.StateBase.Margin.Top,
					panelSize.Width,
					item.StateBase.Height
					);
				// Each item advances by its height plus its top and bottom margins. Example: with
				// top padding -1, an item of height 20 and margins 2 and 3 gets Y = 1, and ty
				// becomes 24.
				ty += item.StateBase.Height + item.StateBase.Margin.Vertical;
			}

			var cs = new Size(panelSize.Width, ty + padding.Bottom);
			// The content size event fires only on a real change, while EvRefreshed fires on every
			// layout.
			if (cs != ContentSize)
			{
				ContentSize = cs;
				EvContentSizeChanged();
			}
			EvRefreshed();
		}
	}

	internal struct HierarchicalListViewMoveToState
	{
		public int Index { get; }
		public HierarchicalListViewMoveToPosition Position { get; }

		public HierarchicalListViewMoveToState(int index, HierarchicalListViewMoveToPosition position)
		{
			this.Index = index;
			this.Position = position;
		}
	}
}
