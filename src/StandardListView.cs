/*
 * A multi-select vertical list with drag feedback. Item mouse actions arrive through the
 * collection's selection and drag events: exclusive select makes one item selected and clears the
 * rest, switch check toggles one item's checked flag, and contiguous check marks the run between
 * the clicked item and the selected one. During a drag the pointer is mapped by the layout to an
 * insertion slot that the move-to pointer, shared with the painter, holds until drag end or cancel
 * disables it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor {
	internal class StandardListView : ScrollablePanel {
		StandardListViewItemCollection collection;
		StandardListViewMoveToPointer moveToPointer;
		StandardListViewLayoutVertical layout;
		StandardListViewPainter painter;
		StandardListViewOperation operation;
		AdvancedListViewBody body;

		public StandardListViewItemCollection Items => this.collection;

		DragGhost? ghost;

		public StandardListView() : base() {
			this.collection = new StandardListViewItemCollection();
			this.moveToPointer = new StandardListViewMoveToPointer();
			this.layout = new StandardListViewLayoutVertical(this.collection);
			this.painter = new StandardListViewPainter(this.collection, this.moveToPointer);
			this.operation = new StandardListViewOperation(this.collection, true);
			this.body = new AdvancedListViewBody(Items, this.layout, this.operation, this.painter, true);
			Body = this.body;

			ScrollBar.Width = DpiRound(12);

			this.collection.ItemActionSelect.EvExclusiveSelect += onItemActionExclusiveSelect;
			this.collection.ItemActionSelect.EvSwitchCheck += onItemActionSwitchCheck;
			this.collection.ItemActionSelect.EvContiguousCheck += onItemActionContiguousCheck;

			this.collection.ItemActionDrag.EvDragStart += onItemActionDragStart;
			this.collection.ItemActionDrag.EvDragMove += onItemActionDragMove;
			this.collection.ItemActionDrag.EvDragEnd += onItemActionDragEnd;
			this.collection.ItemActionDrag.EvDragCancel += onItemActionDragCancel;
		}

		/// <summary>
		/// Other items lose both selected and checked. The sender becomes selected, and the item's
		/// select state then clears its checked flag itself.
		/// </summary>
		void onItemActionExclusiveSelect(IAdvancedListViewItem sender) {
			var items = this.collection.ToArray();
			foreach (StandardListViewItem item in items) {
				if (sender == item) {
					item.StateSelect.Selected = true;
				}
				else {
					item.StateSelect.Selected = false;
					item.StateSelect.Checked = false;
				}
			}
		}
		void onItemActionSwitchCheck(IAdvancedListViewItem item) {
			if (item is StandardListViewItem listViewItem) {
				listViewItem.StateSelect.Checked = !listViewItem.StateSelect.Checked;
			}
		}
		/// <summary>
		/// The walk flips between at the sender and at the selected item, marking everything from
		/// one to the other inclusive and clearing the rest. With A to E, B selected and D clicked:
		/// A cleared, B flips on (its state refuses Checked while selected), C marked, D marked
		/// then flips off, E cleared. Clicking the selected item flips twice on it and clears all.
		/// </summary>
		void onItemActionContiguousCheck(IAdvancedListViewItem sender) {
			var items = this.collection.ToArray();
			bool between = false;
			foreach (StandardListViewItem item in items) {
				if (between) {
					item.StateSelect.Checked = between;
					if (sender == item) {
						between = !between;
					}
					if (item.StateSelect.Selected) {
						between = !between;
					}
				}
				else {
					if (sender == item) {
						between = !between;
					}
					if (item.StateSelect.Selected) {
						between = !between;
					}
					item.StateSelect.Checked = between;
				}
			}
		}

		void onItemActionDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
			if (sender is StandardListViewItem) {
				// ghost is never assigned a value in this class, so it is only moved and shown
				// when it is set elsewhere.
				this.ghost?.SetLocation(Cursor.Position);

				this.ghost?.Show();
			}
		}
		/// <summary>
		/// drag.Location is relative to the item, so the item's layout position is added to get
		/// list coordinates; e.g. item Y=48 and drag Y=10 give Y=58.
		/// </summary>
		void onItemActionDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
			var location = new Point(sender.StateBase.X + drag.Location.X, sender.StateBase.Y + drag.Location.Y);
			var state = this.layout.GetMoveToStatus(location);
			// A None state is never passed to Set, so the previously shown insertion slot is kept.
			if (state.Position != StandardListViewMoveToPosition.None) {
				this.moveToPointer.Set(state);
			}

			this.ghost?.SetLocation(Cursor.Position);
		}
		/// <summary>
		/// End and cancel both disable the insertion marker and close and drop the ghost, so no
		/// marker or ghost is left from one drag to the next.
		/// </summary>
		void onItemActionDragEnd(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
			this.moveToPointer.Disable();

			this.ghost?.Close();
			this.ghost = null;
		}

		void onItemActionDragCancel(IAdvancedListViewItem item) {
			this.moveToPointer.Disable();

			this.ghost?.Close();
			this.ghost = null;
		}
	}
}
