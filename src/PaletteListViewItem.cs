/*
 * Models one palette chip: its colour, its selection flags, its size and the mouse handlers for
 * clicks and drags on it. Four mouse event objects cover the whole chip. The current tool enables
 * either the two cursor handlers or the two marquee handlers. Their callbacks feed the chip's
 * action objects, which the collection relays to the list view. Painting draws the colour sample,
 * using the transparency pattern, inside a one-pixel padding.
 */
namespace SpriteEditor;

using System.Drawing;
using System.Windows.Forms;

using Domain.Palette;
using DataTransferObject;

internal class PaletteListViewItem : IAdvancedListViewItem {
	private AdvancedListViewItemMouseEventSingleSelect eventCursorMainColor;
	private AdvancedListViewItemMouseEventSingleSelect eventCursorSubColor;
	private AdvancedListViewItemMouseEventMarqueeSelect eventMarquee;
	private AdvancedListViewItemMouseEventButton eventMarqueeRight;

	/// <summary>
	/// This is null until SetTransparentPattern runs. Paint reads it through .Value, so the pattern
	/// must be set before the first paint.
	/// </summary>
	private SqStyleDuoColor? pattern;

	public AdvancedListViewItemStateBase StateBase { get; }= new ();
	public AdvancedListViewItemStateSelect StateMainColor { get; } = new ();
	public AdvancedListViewItemStateSelect StateSubColor { get; } = new ();
	public AdvancedListViewItemStateSelect StateMarquee { get; } = new ();
	public PaletteListViewItemState StatePalette { get; }

	public AdvancedListViewItemMouseEventManager MouseEvents { get; } = new ();

	public AdvancedListViewItemActionBase ActionBase { get; }
	public AdvancedListViewItemActionDrag ActionCursorDrag { get; }
	public AdvancedListViewItemActionMarqueeSelect ActionMarqueeSelectDrag { get; }
	public PaletteListViewItemAction ActionPalette { get; }

	/// <summary>
	/// One pixel on each side. It is added to the chip size and taken off again when painting.
	/// </summary>
	private Padding padding = new (1, 1, 1, 1);

	public PaletteListViewItem (PaletteListItemInformation info, float dpiScale) {
		this.StateBase.DpiScale = dpiScale;
		this.StateBase.Size = this.StateBase.DpiSize (18, 18);
		this.StateBase.Margin = new (-1, -1, 0, 0);
		this.StateBase.EvSizeChanged += this.setEventBounds;

		this.StatePalette = new ();

		this.ActionBase = new (this);
		this.ActionCursorDrag = new (this);
		this.ActionMarqueeSelectDrag = new (this);
		this.ActionPalette = new (this);

		// Left button picks the main colour and right button the sub colour. Both feed the same
		// drag action, so a drag with either button is reported as a cursor drag.
		this.eventCursorMainColor = new (this.StateBase, this.StateMainColor) {
			MouseButtons = MouseButtons.Left,
			ClickFocus = false,
		};

		this.eventCursorMainColor.EvSelect += () => this.ActionPalette.MainColorSelect ();

		this.eventCursorMainColor.EvDragStart += drag => this.ActionCursorDrag.DragStart (drag);
		this.eventCursorMainColor.EvDragMove += drag => this.ActionCursorDrag.DragMove (drag);
		this.eventCursorMainColor.EvDragEnd += drag => this.ActionCursorDrag.DragEnd (drag);
		this.eventCursorMainColor.EvDragCancel += () => this.ActionCursorDrag.DragCancel ();

		this.eventCursorSubColor = new (this.StateBase, this.StateSubColor) {
			MouseButtons = MouseButtons.Right,
			ClickFocus = false,
		};

		this.eventCursorSubColor.EvSelect += () => this.ActionPalette.SubColorSelect ();

		this.eventCursorSubColor.EvDragStart += drag => this.ActionCursorDrag.DragStart (drag);
		this.eventCursorSubColor.EvDragMove += drag => this.ActionCursorDrag.DragMove (drag);
		this.eventCursorSubColor.EvDragEnd += drag => this.ActionCursorDrag.DragEnd (drag);
		this.eventCursorSubColor.EvDragCancel += () => this.ActionCursorDrag.DragCancel ();

		// Handles left-button select and translate drags for the marquee tool.
		this.eventMarquee = new (this.StateBase, this.StateMarquee);

		this.eventMarquee.EvSelectingDragStart += (drag, isAdd, isContiguous) => this.ActionMarqueeSelectDrag.SelectDragStart (drag, isAdd, isContiguous);
		this.eventMarquee.EvSelectingDragMove += drag => this.ActionMarqueeSelectDrag.SelectDragMove (drag);
		this.eventMarquee.EvSelectingDragEnd += drag => this.ActionMarqueeSelectDrag.SelectDragEnd (drag);
		this.eventMarquee.EvSelectingDragCancel += () => this.ActionMarqueeSelectDrag.SelectDragCancel ();

		this.eventMarquee.EvTranslatingDragStart += drag => this.ActionMarqueeSelectDrag.TranslateDragStart (drag);
		this.eventMarquee.EvTranslatingDragMove += drag => this.ActionMarqueeSelectDrag.TranslateDragMove (drag);
		this.eventMarquee.EvTranslatingDragEnd += drag => this.ActionMarqueeSelectDrag.TranslateDragEnd (drag);
		this.eventMarquee.EvTranslatingDragCancel += () => this.ActionMarqueeSelectDrag.TranslateDragCancel ();

		this.eventMarquee.MouseButtons = MouseButtons.Left;

		// This handler reacts only to right mouse down and asks for the context menu.
		this.eventMarqueeRight = new ();
		this.eventMarqueeRight.EvMouseDown += () => this.ActionPalette.MarqueeShowContextMenu ();
		this.eventMarqueeRight.MouseButtons = MouseButtons.Right;

		this.MouseEvents.Events.Add (this.eventCursorMainColor);
		this.MouseEvents.Events.Add (this.eventCursorSubColor);
		this.MouseEvents.Events.Add (this.eventMarquee);
		this.MouseEvents.Events.Add (this.eventMarqueeRight);

		// Initial state is applied, then the bounds are set. Bounds are also refreshed on every
		// size change through EvSizeChanged.
		this.SetInfo (info);

		this.setEventBounds ();
	}

	/// <summary>
	/// Copies the colour and the three selection flags from the info, then signals a refresh.
	/// RGBVisible is not changed here.
	/// </summary>
	public void SetInfo (PaletteListItemInformation info) {
		this.StatePalette.Color = info.Color;
		this.StateMainColor.Selected = info.IsMainColor;
		this.StateSubColor.Selected = info.IsSubColor;
		this.StateMarquee.Selected = info.Selected;
		this.ActionBase.Refreshed ();
	}

	/// <summary>
	/// Only one pair of handlers is active at a time: the cursor pair for the cursor tool, the
	/// marquee pair for the marquee tool. Any other tool disables all four.
	/// </summary>
	public void SetCurrentTool (PaletteToolType tool) {
		this.eventCursorMainColor.Enabled = tool == PaletteToolType.Cursor;
		this.eventCursorSubColor.Enabled = tool == PaletteToolType.Cursor;
		this.eventMarquee.Enabled = PaletteToolType.Marquee == tool;
		this.eventMarqueeRight.Enabled = PaletteToolType.Marquee == tool;
	}

	public void SetTransparentPattern (SqStyleDuoColor pattern) {
		this.pattern = pattern;
	}

	/// <summary>
	/// The chip size is DPI-rounded and the padding is added, so a rounded chip of 24x24 gives a
	/// 26x26 item. The event bounds are reset so hit-testing matches the new size.
	/// </summary>
	public void SetChipSize (Size chipSize) {
		this.StateBase.Size = new (
			this.StateBase.DpiRound (chipSize.Width) + this.padding.Horizontal,
			this.StateBase.DpiRound (chipSize.Height) + this.padding.Vertical);

		this.setEventBounds ();
	}

	private void setEventBounds () {
		this.eventCursorMainColor.Bounds = new (0, 0, this.StateBase.Width, this.StateBase.Height);
		this.eventCursorSubColor.Bounds = new (0, 0, this.StateBase.Width, this.StateBase.Height);
		this.eventMarquee.Bounds = new (0, 0, this.StateBase.Width, this.StateBase.Height);
		this.eventMarqueeRight.Bounds = new (0, 0, this.StateBase.Width, this.StateBase.Height);
	}

	/// <summary>
	/// The image rectangle is offset by the left and top padding and shrunk by the total horizontal
	/// and vertical padding, so the one-pixel border stays unpainted.
	/// </summary>
	public void Paint (AdvancedListViewPaintEventArgs e, Rectangle paintRect) {
		var g = e.Graphics;
		var rectTree = new BasedRectangle (paintRect);
		var imageRect = rectTree.Rect (this.padding.Left, this.padding.Top, -this.padding.Horizontal, -this.padding.Vertical);

		this.paintColor (g, imageRect);
	}

	private void paintColor (Graphics g, Rectangle rect) {
		GeneralPainter.ColorSample (g, rect, this.pattern!.Value, this.StatePalette.Color, this.StatePalette.RGBVisible);
	}
}
