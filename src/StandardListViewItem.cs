/*
 * A multi-select, draggable list item. One mouse handler object turns clicks and drags into
 * exclusive select, switch check, contiguous check and drag start, move, end and cancel calls on
 * the item's actions, which the owning collection relays to the list. The style variant is chosen
 * from the hovered, pressed, checked and selected flags in the item's StateSelect, and the same
 * text painting is reused to render a drag ghost bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor {
	internal class StandardListViewItem : IAdvancedListViewItem {
		public AdvancedListViewItemStateBase StateBase { get; } = new AdvancedListViewItemStateBase();
		public AdvancedListViewItemStateText StateText { get; }
		public StandardListViewItemStateSelect StateSelect { get; } = new StandardListViewItemStateSelect();

		public SqStyleReactiveBox Style { get; set; } = new SqStyleReactiveBox();

		AdvancedListViewItemMouseEventMultiSelect eventMultiSelect;

		public AdvancedListViewItemActionBase ActionBase { get; }
		public AdvancedListViewItemActionSelect ActionSelect { get; }
		public AdvancedListViewItemActionDrag ActionDrag { get; }

		public AdvancedListViewItemMouseEventManager MouseEvents { get; }

		/// <summary>
		/// Default size is 240 by 24 logical pixels times dpiScale; the -1 bottom margin overlaps
		/// consecutive items by one pixel. Text is assigned before the handlers are attached,
		/// because they call ActionBase, which is created below.
		/// </summary>
		public StandardListViewItem(string text, float dpiScale, Font font) {
			StateBase.DpiScale = dpiScale;
			StateBase.Size = new Size(Brabenia.RoundI(240f * StateBase.DpiScale), Brabenia.RoundI(24f * StateBase.DpiScale));
			StateBase.EvSizeChanged += resetSize;
			StateBase.Margin = new Padding(0, 0, 0, -1);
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
			ActionDrag = new AdvancedListViewItemActionDrag(this);

			// The event object receives the base and select state and is the only source of this
			// item's select and drag actions.
			this.eventMultiSelect = new AdvancedListViewItemMouseEventMultiSelect(StateBase, StateSelect);
			this.eventMultiSelect.EvExclusiveSelect += () => {
				ActionSelect.ExclusiveSelect();
			};
			this.eventMultiSelect.EvContiguousCheck += () => {
				ActionSelect.ContiguousCheck();
			};
			this.eventMultiSelect.EvSwitchCheck += () => {
				ActionSelect.SwitchCheck();
			};

			this.eventMultiSelect.EvDragStart += drag => {
				ActionDrag.DragStart(drag);
			};
			this.eventMultiSelect.EvDragMove += drag => {
				ActionDrag.DragMove(drag);
			};
			this.eventMultiSelect.EvDragEnd += drag => {
				ActionDrag.DragEnd(drag);
			};
			this.eventMultiSelect.EvDragCancel += () => {
				ActionDrag.DragCancel();
			};
			MouseEvents = new AdvancedListViewItemMouseEventManager();
			MouseEvents.Events.Add(this.eventMultiSelect);

			// Called explicitly because Size was set before EvSizeChanged was subscribed and
			// before eventMultiSelect existed.
			resetSize();
		}
		void resetSize() {
			this.eventMultiSelect.Bounds = new Rectangle(Point.Empty, StateBase.Size);

			ActionBase.Refreshed();
		}

		/// <summary>
		/// Only top and bottom lines are drawn, no side borders, then the text over the fill.
		/// </summary>
		public virtual void Paint(AdvancedListViewPaintEventArgs e, Rectangle paintRect) {
			var g = e.Graphics;

			var style = Style.Get(StateSelect.Hovered, StateSelect.Pressed, StateSelect.Checked, StateSelect.Selected);

			using (SolidBrush brush = new SolidBrush(style.Back.ToColor())) {
				g.FillRectangle(brush, paintRect);
			}
			using (Pen pen = new Pen(style.Border.ToColor())) {
				// The top line uses Top and the bottom line Bottom - 1, the last row inside the
				// item. With the -1 margin, an item at Y=0, height 24, draws its bottom line at
				// 23, where the next item, at Y=23, draws its top line.
				g.DrawLine(pen, paintRect.Left, paintRect.Top, paintRect.Right, paintRect.Top); //上線
				g.DrawLine(pen, paintRect.Left, paintRect.Bottom - 1, paintRect.Right, paintRect.Bottom - 1); //下線
			}
			paintText(g, paintRect);
		}
		void paintText(Graphics g, Rectangle paintRect) {
			var style = Style.Get(StateSelect.Hovered, StateSelect.Pressed, StateSelect.Checked, StateSelect.Selected);
			var textPadding = new Padding(Brabenia.RoundI(4f * StateBase.DpiScale), 0, Brabenia.RoundI(4f * StateBase.DpiScale), 0);
			using (SolidBrush brush = new SolidBrush(style.Text.ToColor())) {
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;

				Rectangle stringRect = new Rectangle(paintRect.X + textPadding.Left, paintRect.Y + textPadding.Top, paintRect.Width - textPadding.Horizontal, paintRect.Height - textPadding.Vertical);
				g.DrawString(StateText.Text, StateText.Font, brush, stringRect, format);
			}
		}

		/// <summary>
		/// Returns a new bitmap sized to the item's current Width and Height, which the caller owns
		/// and must dispose. It holds the normal back color and the text only, with no border
		/// lines.
		/// </summary>
		public virtual Bitmap CreateGhostBitmap() {
			Bitmap dragGhost = new Bitmap(StateBase.Width, StateBase.Height);
			using (Graphics ghostG = Graphics.FromImage(dragGhost)) {

				using (SolidBrush brush = new SolidBrush(this.Style.Normal.Back.ToColor())) {
					// SourceCopy makes the fill replace the bitmap's pixels, alpha included,
					// instead of blending with its transparent initial content; SourceOver is
					// restored so the text blends over the fill.
					ghostG.CompositingMode = CompositingMode.SourceCopy;
					ghostG.FillRectangle(brush, 0, 0, dragGhost.Width, dragGhost.Height);
				}
				ghostG.CompositingMode = CompositingMode.SourceOver;

				paintText(ghostG, new Rectangle(0, 0, dragGhost.Width, dragGhost.Height));
			}
			return dragGhost;
		}
	}
}
