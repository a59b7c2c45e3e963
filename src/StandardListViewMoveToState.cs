/*
 * Immutable pair of item index and position relative to that item, compared field by field when
 * the move-to pointer checks for changes.
 */
namespace SpriteEditor {
	internal struct StandardListViewMoveToState {
		public int Index { get; }
		public StandardListViewMoveToPosition Position { get; }

		public StandardListViewMoveToState(int index, StandardListViewMoveToPosition position) {
			Index = index;
			Position = position;
		}
	}
}
