/*
 * Vertical stacking layout: items are placed top to bottom at the panel width minus horizontal
 * padding, each step advancing by the item's height plus vertical margin. It also maps a point to
 * an insertion slot for drag and drop, using the bounds the last Layout call assigned.
 */
using SpriteEditor;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor {
	internal class StandardListViewLayoutVertical : IAdvancedListViewLayout {
		IAdvancedListViewItemCollection collection;

		Padding padding = new Padding(0, 0, 0, 1);
		public Padding Padding {
			get => this.padding;
			// Raises EvRefreshed without re-running Layout; new positions appear only on the next
			// Layout call.
			set {
				this.padding = value;
				EvRefreshed.Invoke();
			}
		}
		public Size ContentSize { get; private set; }

		public event Action EvRefreshed = () => { };
		public event Action EvContentSizeChanged = () => { };

		public StandardListViewLayoutVertical(IAdvancedListViewItemCollection collection) : base() {
			this.collection = collection;
		}
		/// <summary>
		/// Example with top padding 1 and two items of height 24 and bottom margin -1: item 0 at
		/// Y=1, item 1 at Y=24, and content height 47 plus bottom padding.
		/// </summary>
		public void Layout(Size panelSize) {
			int top = this.padding.Top;
			for (int a = 0; a < this.collection.Count; a++) {
				var item = this.collection.GetInterfaceItem(a);

				int x = this.padding.Left;
				int y = top + item.StateBase.Margin.Top;
				int width = panelSize.Width - this.padding.Horizontal;
				int height = item.StateBase.Height;
				item.StateBase.Bounds = new Rectangle(x, y, width, height);

				top += item.StateBase.Height + item.StateBase.Margin.Vertical;
			}

			var newSize = new Size(panelSize.Width, top + this.padding.Bottom);
			// EvContentSizeChanged fires only when the size differs, while EvRefreshed fires on
			// every call.
			if (newSize != ContentSize) {
				ContentSize = newSize;
				EvContentSizeChanged();
			}

			EvRefreshed.Invoke();
		}

		/// <summary>
		/// Finds the first item whose bottom lies below the point and returns Before if the point
		/// is above its Middle, else After. Points below every item give Before at index Count,
		/// which is 0 for an empty collection.
		/// </summary>
		public StandardListViewMoveToState GetMoveToStatus(Point location) {
			for (int a = 0; a < this.collection.Count; a++) {
				var item = this.collection.GetInterfaceItem(a);
				if (location.Y < item.StateBase.Bounds.Bottom) {
					if (location.Y < item.StateBase.Middle) {
						return new StandardListViewMoveToState(a, StandardListViewMoveToPosition.Before);
					}
					else {
						return new StandardListViewMoveToState(a, StandardListViewMoveToPosition.After);
					}
				}
			}
			return new StandardListViewMoveToState(this.collection.Count, StandardListViewMoveToPosition.Before);
		}
	}
}
