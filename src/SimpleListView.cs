/*
 * A single-selection vertical list in which the collection, layout, painter and operation objects
 * are wired into one AdvancedListViewBody that the scrollable panel hosts. No selected index is
 * stored: SelectedIndex scans the items for the first one marked Selected, and Select rewrites
 * every item's selected, focused and z-index flags so at most one item ends up selected. Item
 * clicks arrive through the collection's exclusive-select event, Up and Down through the body's
 * navigation event, and focus gain or loss re-runs Select on the current index to toggle its
 * focused flag, so all paths end in Select.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor {
	internal class SimpleListView : ScrollablePanel, IDefocusablePanel {
		SimpleListViewItemCollection collection;
		StandardListViewMoveToPointer moveToPointer;
		StandardListViewLayoutVertical layout;
		StandardListViewPainter painter;
		StandardListViewOperation operation;
		AdvancedListViewBody body;

		public SimpleListViewItemCollection Items => this.collection;
		/// <summary>
		/// Returns -1 when the list is empty or no item is selected; with four items and item 2
		/// selected it returns 2.
		/// </summary>
		public int SelectedIndex {
			get {
				for (int a = 0; a < Items.Count; a++) {
					if (Items[a].StateSelect.Selected) {
						return a;
					}
				}
				return -1;
			}
		}

		public SqThemeComponentListView Style {
			get => this.style;
			// Pushes the theme to the base panel, the body, the painter's cursor color and the
			// shared item style; the reference check skips all of this when the same object is
			// assigned again.
			set {
				if (this.style != value) {
					this.style = value;
					base.Style = this.style;
					this.body.Style = this.style.Body;

					this.painter.CursorColor = this.style.Cursor;
					this.collection.Style = this.style.Item;
				}
			}
		}
		SqThemeComponentListView style = new SqThemeComponentListView();

		public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

		public event Action EvSelectedIndexChanged = () => { };

		/// <summary>
		/// The collection is created first because the layout, painter, operation and body all take
		/// it. The padding gives one pixel above the first item and two below the last.
		/// </summary>
		public SimpleListView() : base() {
			this.collection = new SimpleListViewItemCollection();
			this.moveToPointer = new StandardListViewMoveToPointer();
			this.layout = new StandardListViewLayoutVertical(this.collection);
			this.layout.Padding = new Padding(0, 1, 0, 2);
			this.painter = new StandardListViewPainter(this.collection, this.moveToPointer);
			this.operation = new StandardListViewOperation(this.collection, true);
			this.body = new AdvancedListViewBody(this.collection, this.layout, this.operation, this.painter, true);
			Body = this.body;

			ScrollBar.Width = DpiRound(12);

			Controls.Add(this.DefocusAgent);

			this.body.GotFocus += onBodyGotFocus;
			this.body.LostFocus += onBodyLostFocus;
			this.body.EvNavigationKeyDown += onBodyNavigationKeyDown;

			// Item clicks reach the list only through this collection-level event.
			this.collection.ItemActionSelect.EvExclusiveSelect += onItemSelected;
		}

		/// <summary>
		/// Out-of-range indices, including the -1 that SelectedIndex yields when nothing is
		/// selected, are ignored, so Up on the first item and Down on the last do nothing.
		/// </summary>
		public void Select(int index, bool focus) {
			if (0 <= index && index < this.collection.Count) {
				// Computed before the loop, since afterwards SelectedIndex would already equal
				// index. Re-selecting the current item only updates focus and repaints, without
				// scrolling or raising EvSelectedIndexChanged.
				bool ev = index != SelectedIndex;

				for (int a = 0; a < this.collection.Count; a++) {
					bool isTarget = (a == index);
					this.collection[a].StateBase.ZIndex = isTarget ? 1 : 0;
					this.collection[a].StateSelect.Focused = isTarget && focus;
					this.collection[a].StateSelect.Selected = isTarget;
				}

				if (focus && !this.body.Focused) {
					this.body.Focus();
				}
				this.body.Invalidate();

				if (ev) {
					// The rectangle reaches one pixel above and below the item, e.g. bounds Y=24
					// and Height=24 give Y=23 and Height=26, so the shared edge lines with
					// neighbouring items also scroll into view.
					Rectangle itemRect = new Rectangle(
						this.collection[index].StateBase.X, this.collection[index].StateBase.Bounds.Y - 1,
						this.collection[index].StateBase.Bounds.Width, this.collection[index].StateBase.Bounds.Height + 2
					);
					this.body.ScrollIntoView(itemRect);

					EvSelectedIndexChanged();
				}
			}
		}

		/// <summary>
		/// Re-selecting the current item sets or clears its Focused flag; with nothing selected the
		/// index is -1 and Select returns without effect.
		/// </summary>
		void onBodyGotFocus(object? sender, EventArgs e) {
			Select(SelectedIndex, true);
		}
		void onBodyLostFocus(object? sender, EventArgs e) {
			Select(SelectedIndex, false);
		}
		/// <summary>
		/// With nothing selected, Down computes -1 + 1 = 0 and selects the first item, while Up
		/// computes -2 and is ignored.
		/// </summary>
		void onBodyNavigationKeyDown(EditorKeyEventArgs e) {
			if (e.KeyCode == Keys.Up) {
				Select(SelectedIndex - 1, true);
			}
			else if (e.KeyCode == Keys.Down) {
				Select(SelectedIndex + 1, true);
			}
		}
		/// <summary>
		/// Array.IndexOf returns -1 when the sender is not in the collection, and Select then
		/// ignores it.
		/// </summary>
		void onItemSelected(IAdvancedListViewItem sender) {
			var items = this.collection.ToArray();
			int index = Array.IndexOf(items, sender);
			Select(index, true);
		}
	}
}
