/*
 * A single-select list item that owns its state objects, the actions its collection listens to,
 * and a mouse handler that turns clicks and hover into those actions. A click goes from the
 * single-select event object through ActionSelect.ExclusiveSelect to the collection, while hover
 * is kept in a private interaction state. Changes to size, font, text or hover call
 * ActionBase.Refreshed. Painting passes hovered, pressed, selected and focused together to the
 * style to pick one variant for background, border and text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor {
	internal class SimpleListViewItem : IAdvancedListViewItem {
		public AdvancedListViewItemStateBase StateBase { get; } = new AdvancedListViewItemStateBase();
		public AdvancedListViewItemStateText StateText { get; }
		public AdvancedListViewItemStateSelect StateSelect { get; } = new AdvancedListViewItemStateSelect();

		public SqStyleReactiveBox Style { get; set; } = new SqStyleReactiveBox();

		AdvancedListViewItemStateInteraction stateInteraction = new AdvancedListViewItemStateInteraction();

		public AdvancedListViewItemActionBase ActionBase { get; }
		public AdvancedListViewItemActionSelect ActionSelect { get; }

		AdvancedListViewItemMouseEventSingleSelect eventSelect;
		public AdvancedListViewItemMouseEventManager MouseEvents { get; }

		/// <summary>
		/// Default size is 240 by 24 logical pixels times dpiScale, e.g. 1.5 gives 360 by 36. The
		/// bottom margin of -1 makes the vertical layout overlap consecutive items by one pixel, so
		/// neighbouring borders share a line.
		/// </summary>
		public SimpleListViewItem(string text, float dpiScale, Font font) {
			StateBase.DpiScale = dpiScale;
			StateBase.Size = new Size(Brabenia.RoundI(240f * StateBase.DpiScale), Brabenia.RoundI(24f * StateBase.DpiScale));
			StateBase.EvSizeChanged += resetSize;
			StateBase.Margin = new Padding(0, 0, 0, -1);
			// Text is assigned before the change handlers are attached, because those handlers
			// call ActionBase, which is only created below; attaching them first would make this
			// assignment hit a null ActionBase.
			StateText = new AdvancedListViewItemStateText(font);
			StateText.Text = text;
			StateText.EvFontChanged += () => {
				ActionBase.Refreshed();
			};
			StateText.EvTextChanged += () => {
				ActionBase.Refreshed();
			};

			ActionBase = new AdvancedListViewItemActionBase(this);
			ActionSelect = new AdvancedListViewItemActionSelect(this);

			// The event object receives the base and select state; the item only routes its events
			// to the select action and the hover flag.
			this.eventSelect = new AdvancedListViewItemMouseEventSingleSelect(StateBase, StateSelect);
			this.eventSelect.EvSelect += () => {
				ActionSelect.ExclusiveSelect();
			};
			this.eventSelect.EvMouseEnter += () => {
				this.stateInteraction.Hovered = true;
				ActionBase.Refreshed();
			};
			this.eventSelect.EvMouseLeave += () => {
				this.stateInteraction.Hovered = false;
				ActionBase.Refreshed();
			};
			MouseEvents = new AdvancedListViewItemMouseEventManager();
			MouseEvents.Events.Add(this.eventSelect);

			// Called explicitly because Size was set before EvSizeChanged was subscribed and
			// before eventSelect existed.
			resetSize();
		}
		/// <summary>
		/// Keeps the mouse hit area equal to the item's size in item-local coordinates, starting at
		/// the origin, then asks for a refresh.
		/// </summary>
		void resetSize() {
			this.eventSelect.Bounds = new Rectangle(Point.Empty, StateBase.Size);

			ActionBase.Refreshed();
		}

		public void Paint(AdvancedListViewPaintEventArgs e, Rectangle paintRect) {
			var g = e.Graphics;

			// The third argument depends on whether the scroll bar is shown: -2 with it, -4
			// without.
			var tempRect = new BasedRectangle(paintRect).Rect(
				2, 1, (e.IsScrollBarShown ? -2 : -4), -2
			);

			// Background, border and text are drawn in that order into one adjusted rectangle, so
			// the text lands on top of the fill and outline.
			paintBackground(g, tempRect);
			paintBorder(g, tempRect);
			paintText(g, tempRect);
		}
		void paintBackground(Graphics g, Rectangle paintRect) {
			using (SolidBrush brush = new SolidBrush(Style.Get(stateInteraction.Hovered, stateInteraction.Pressed, StateSelect.Selected, StateSelect.Focused).Back.ToColor())) {
				g.FillRectangle(brush, paintRect);
			}
		}
		void paintBorder(Graphics g, Rectangle paintRect) {
			using (Pen pen = new Pen(Style.Get(stateInteraction.Hovered, stateInteraction.Pressed, StateSelect.Selected, StateSelect.Focused).Border.ToColor())) {
				// Width and height are reduced by one because DrawRectangle covers one pixel past
				// its width and height; a 100-pixel-wide rectangle would otherwise draw its right
				// edge one pixel outside.
				g.DrawRectangle(pen, paintRect.X, paintRect.Y, paintRect.Width - 1, paintRect.Height - 1);
			}
		}
		void paintText(Graphics g, Rectangle paintRect) {
			var style = Style.Get(stateInteraction.Hovered, stateInteraction.Pressed, StateSelect.Selected, StateSelect.Focused);
			// Text is inset 4 logical pixels on both sides, scaled by DPI; at 1.5 that is 6 pixels
			// each.
			var textPadding = new Padding(Brabenia.RoundI(4f * StateBase.DpiScale), 0, Brabenia.RoundI(4f * StateBase.DpiScale), 0);
			using (SolidBrush brush = new SolidBrush(style.Text.ToColor())) {
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				// NoWrap keeps long text on one vertically centred line.
				format.FormatFlags = StringFormatFlags.NoWrap;

				Rectangle stringRect = new Rectangle(paintRect.X + textPadding.Left, paintRect.Y + textPadding.Top, paintRect.Width - textPadding.Horizontal, paintRect.Height - textPadding.Vertical);
				g.DrawString(StateText.Text, StateText.Font, brush, stringRect, format);
			}
		}
	}
}
