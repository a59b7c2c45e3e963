/*
 * Holds per-item state for list view items: pressed and hovered, focused and selected, an extra
 * checked flag, and font plus text. Each property reads and writes the Value of its own
 * EmittingObject field, so the state lives in that wrapper rather than in a plain field. The text
 * state forwards its two wrappers' EvChanged events to EvFontChanged and EvTextChanged, which list
 * items subscribe to in order to call their refresh action.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor {
	internal class AdvancedListViewItemStateInteraction {
		public bool Pressed {
			get => this.pressed.Value;
			set => this.pressed.Value = value;
		}
		public bool Hovered {
			get => this.hovered.Value;
			set => this.hovered.Value = value;
		}

		EmittingObject<bool> pressed = new EmittingObject<bool>(false);
		EmittingObject<bool> hovered = new EmittingObject<bool>(false);

		public event Action EvPressedChanged = () => { };
		public event Action EvHoveredChanged = () => { };
	}

	internal class AdvancedListViewItemStateSelect : IAdvancedListViewItemStateSelect {
		public bool Focused {
			get => this.focused.Value;
			set => this.focused.Value = value;
		}
		public bool Selected {
			get => this.selected.Value;
			set => this.selected.Value = value;
		}

		EmittingObject<bool> focused = new EmittingObject<bool>(false);
		EmittingObject<bool> selected = new EmittingObject<bool>(false);

		public event Action EvFocusedChanged = () => { };
		public event Action EvSelectedChanged = () => { };
	}

	/// <summary>
	/// Same focus and selection pair as the single-select state, plus a Checked flag for
	/// multi-select lists.
	/// </summary>
	internal class AdvancedListViewItemStateMultiSelect : IAdvancedListViewItemStateMultiSelect, IAdvancedListViewItemStateSelect {
		public bool Focused {
			get => this.focused.Value;
			set => this.focused.Value = value;
		}
		public bool Selected {
			get => this.selected.Value;
			set => this.selected.Value = value;
		}
		public bool Checked {
			get => this.@checked.Value;
			set => this.@checked.Value = value;
		}

		EmittingObject<bool> focused = new EmittingObject<bool>(false);
		EmittingObject<bool> selected = new EmittingObject<bool>(false);
		EmittingObject<bool> @checked = new EmittingObject<bool>(false);

		public event Action EvFocusedChanged = () => { };
		public event Action EvSelectedChanged = () => { };
		public event Action EvCheckedChanged = () => { };
	}

	internal class AdvancedListViewItemStateText {
		public Font Font {
			get => this.font.Value;
			set => this.font.Value = value;
		}
		public string Text {
			get => this.text.Value;
			set => this.text.Value = value;
		}

		EmittingObject<Font> font;
		EmittingObject<string> text;

		/// <summary>
		/// Text starts as an empty string and the font is the one passed in. The forwarding
		/// handlers are attached only after both wrappers exist, so later writes to Font or Text
		/// reach this object's own subscribers.
		/// </summary>
		public AdvancedListViewItemStateText(Font _font) {
			this.font = new EmittingObject<Font>(_font);
			this.text = new EmittingObject<string>("");

			this.font.EvChanged += () => {
				EvFontChanged.Invoke();
			};
			this.text.EvChanged += () => {
				EvTextChanged.Invoke();
			};
		}

		/// <summary>
		/// Both events start with an empty handler, so the Invoke calls in the forwarding lambdas
		/// never meet a null delegate, even with no subscribers.
		/// </summary>
		public event Action EvFontChanged = () => { };
		public event Action EvTextChanged = () => { };
	}
}
