/*
 * Holds the current drop-insertion target for a list drag and raises EvChanged only when the
 * target actually changes, so the painter sharing it can redraw the marker.
 */
using System;
using System.Collections.Generic;

namespace SpriteEditor {
	internal class StandardListViewMoveToPointer {
		StandardListViewMoveToState state;

		public bool Enabled => this.state.Position != StandardListViewMoveToPosition.None;
		public int Index => this.state.Index;
		public StandardListViewMoveToPosition Position => this.state.Position;

		public void Set(StandardListViewMoveToState state) {
			if (!EqualityComparer<StandardListViewMoveToState>.Default.Equals(this.state, state)) {
				this.state = state;
				EvChanged();
			}
		}
		public void Disable() {
			if (this.state.Position != StandardListViewMoveToPosition.None) {
				// Disabling also resets the index to -1, alongside the None position.
				this.state = new StandardListViewMoveToState(-1, StandardListViewMoveToPosition.None);
				EvChanged();
			}
		}

		public event Action EvChanged = () => { };
	}
}
