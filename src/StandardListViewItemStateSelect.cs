/*
 * Selection state for a multi-select item in which selected and checked exclude each other:
 * selecting clears checked, and checked cannot become true while selected. Selected, checked,
 * pressed and hovered are plain fields whose setters raise their event only on an actual change;
 * focus is kept in an emitting wrapper.
 */
using System;

namespace SpriteEditor {
	internal class StandardListViewItemStateSelect : IAdvancedListViewItemStateMultiSelect, IAdvancedListViewItemStateSelect {
		public bool Focused {
			get => this.focused.Value;
			set => this.focused.Value = value;
		}

		bool selected;
		bool @checked;

		bool pressed;
		bool hovered;

		public bool Selected {
			get => this.selected;
			set {
				if (value != this.selected) {
					this.selected = value;
					EvSelectedChanged();

					// EvSelectedChanged fires before checked is cleared, so its handlers still see
					// the old checked value.
					if (this.selected) {
						this.@Checked = false;
					}
				}
			}
		}
		public bool Checked {
			get => this.@checked;
			set {
				if (value != this.@checked) {
					// Clearing is always accepted; setting true on a selected item is ignored and
					// raises no event.
					if (!value || !this.selected) {
						this.@checked = value;
						EvCheckedChanged();
					}
				}
			}
		}

		public bool Pressed {
			get => this.pressed;
			set {
				if (value != this.pressed) {
					this.pressed = value;
					EvPressedChanged();
				}
			}
		}

		public bool Hovered {
			get => this.hovered;
			set {
				if (value != this.hovered) {
					this.hovered = value;
					EvHoveredChanged();
				}
			}
		}

		EmittingObject<bool> focused = new EmittingObject<bool>(false);

		public event Action EvFocusedChanged = () => { };
		public event Action EvSelectedChanged = () => { };
		public event Action EvCheckedChanged = () => { };
		public event Action EvPressedChanged = () => { };
		public event Action EvHoveredChanged = () => { };
	}
}
