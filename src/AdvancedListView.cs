/*
 * A scrollable list body that holds no items itself. It converts mouse input to content
 * coordinates and passes it to an operation object, asks a layout object to place items on resize
 * and on collection changes, and hands painting to a painter object. Refresh events from layout,
 * operation, painter and items lead to invalidation, and content size changes from the layout
 * resize the scroll content. While the scroll bar is shown, a middle-button drag pans the view and
 * bypasses the operation. The operation can request auto scroll, which a 30 ms timer applies on
 * every tick until the end event arrives.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
	internal class AdvancedListViewBody : ScrollablePanelBody, IDefocusable
	{
		/// <summary>
		/// These events start with empty handlers, so they are raised without a null check;
		/// EvFocusedByClick has none and is raised with ?.Invoke.
		/// </summary>
		public event Action EvDefocus = () => { };
		public event Action EvGrab = () => { };
		public event Action EvRelease = () => { };
		public event Action? EvFocusedByClick;

		public float DragStartDistance { get => mouse.DragStartDistance; set => mouse.DragStartDistance = value; }
		/// <summary>
		/// Setting a style also applies its back colour and repaints.
		/// </summary>
		public SqStylePlainBox Style { get => style; set { style = value; BackColor = style.Back.ToColor(); Invalidate(); } }

		private IAdvancedListViewLayout layout;
		private IAdvancedListViewOperation operation;
		private IAdvancedListViewPainter painter;
		private MouseEventAgent mouse;
		private System.Windows.Forms.Timer autoScrollTimer;
		private SqStylePlainBox style = new SqStylePlainBox();
		/// <summary>
		/// Holds the latest per-tick scroll offset from the operation; each timer tick adds it
		/// again.
		/// </summary>
		private Point autoScrollMovement;
		/// <summary>
		/// Decided at mouse down and read by drag, up and cancel until the button is released.
		/// </summary>
		private bool isPanning;

		public AdvancedListViewBody(IAdvancedListViewItemCollection collection, IAdvancedListViewLayout layout, IAdvancedListViewOperation operation, IAdvancedListViewPainter painter, bool allowTabStop)
		{
			this.layout = layout;
			this.operation = operation;
			this.painter = painter;

			DoubleBuffered = true;
			if (allowTabStop)
			{
				SetStyle(ControlStyles.Selectable, true);
				TabStop = true;
			}

			autoScrollTimer = new System.Windows.Forms.Timer();
			
			mouse = new MouseEventAgent(this);
			mouse.EvMouseDown += onMouseDown;
			mouse.EvMouseMove += onMouseMove;
			mouse.EvMouseUp += onMouseUp;
			mouse.EvMouseCancel += onMouseCancel;
			mouse.EvDragMove += onMouseDragMove;
			mouse.EvMouseEnter += onMouseEnter;
			mouse.EvMouseLeave += onMouseLeave;
			mouse.DragStartDistance = DpiRound(8);
			
			collection.EvChanged += onCollectionItemChanged;
			// Item refreshes arrive through the collection's ItemActionBase, which re-raises each
			// item's refresh.
			collection.ItemActionBase.EvRefreshed += x => onRefreshed();
			
			layout.EvRefreshed += onRefreshed;
			layout.EvContentSizeChanged += onLayoutContentSizeChanged;
			
			operation.EvFocus += onFocus;
			operation.EvDefocus += onDefocus;
			operation.EvRefreshed += onRefreshed;
			operation.EvAutoScroll += onOperationAutoScroll;
			operation.EvAutoScrollEnd += onOperationAutoScrollEnd;

			painter.EvRefreshed += onRefreshed;

			autoScrollTimer.Interval = 30;
			autoScrollTimer.Tick += onAutoScrollTimerTick;
		}

		#region メソッド
		/// <summary>
		/// Scrolls vertically only, and always sets the horizontal position to 0. A target above
		/// the view is aligned to the top, and one below it is aligned to the bottom; a target
		/// already inside, or one spanning both edges, leaves the scroll unchanged. Example:
		/// position 100 and height 200 give cb 300; bounds 50..80 scroll to 50, bounds 280..320
		/// scroll to 120, and bounds 150..180 do nothing.
		/// </summary>
		public void ScrollIntoView(Rectangle bounds)
		{
			var cp = Scroll.GetPositionPx(Size, Content.Size).Y;
			var cb = cp + Height;

			if (bounds.Top < cp && bounds.Bottom < cb)
			{
				Scroll.SetPositionByPx(new Point(0, bounds.Top), Size, Content.Size);
			}
			else if (bounds.Bottom >= cb && bounds.Top >= cp)
			{
				Scroll.SetPositionByPx(new Point(0, bounds.Bottom - Height), Size, Content.Size);
			}
		}

		private bool isScrollBarShown()
		{
			return Height < Content.Height;
		}

		private AdvancedListViewMouseEventArgs createMouseEventArgs(MouseEventArgs e)
		{
			// The pixel scroll offset is added so the operation gets content coordinates; a click
			// at (10,20) with scroll (0,150) becomes (10,170).
			var scroll = Scroll.GetPositionPx(ClientSize, Content.Size);
			var loc = new Point(e.X + scroll.X, e.Y + scroll.Y);
			return new AdvancedListViewMouseEventArgs(loc, mouse.PressedButton, e.Clicks, ModifierKeys, ClientSize, scroll, DpiScale);
		}
		#endregion

		#region イベント
		private void onMouseDown(MouseEventArgs e)
		{
			// EvGrab is raised first, even for a press that starts panning, and EvRelease pairs
			// with it on up or cancel.
			EvGrab();

			// Panning happens only when the content overflows, because otherwise there is nothing
			// to scroll.
			isPanning = e.Button == MouseButtons.Middle && isScrollBarShown();
			if (isPanning)
			{
				Cursor = WindowsGUI.Resources.GetCursorPalm();
			}
			else operation.OnMouseDown(createMouseEventArgs(e));
		}

		private void onMouseMove(MouseEventArgs e)
		{
			operation.OnMouseMove(createMouseEventArgs(e));
		}

		private void onMouseDragMove(MouseEventArgs e)
		{
			if (mouse.PressedButton == MouseButtons.Middle && isPanning)
			{
				// The motion is negated so the content follows the pointer: dragging down 5 pixels
				// lowers the scroll position by 5.
				var pos = new Point(-mouse.Drag.LastMotion.X, -mouse.Drag.LastMotion.Y);
				Scroll.IncreasePositionByPx(pos, ClientSize, Content.Size);
			}
			else operation.OnMouseDragMove(createMouseEventArgs(e));
		}

		private void onMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Middle && isPanning)
			{
				Cursor = Cursors.Default;
			}
			else operation.OnMouseUp(createMouseEventArgs(e));

			EvRelease();
		}

		private void onMouseCancel(MouseButtons button)
		{
			if (button == MouseButtons.Middle && isPanning)
			{
				Cursor = Cursors.Default;
			}
			else operation.OnMouseCancel(button);
			
			EvRelease();
		}

		private void onMouseEnter()
		{
			// Enter and leave are withheld during a middle-button press, so panning across the
			// edge does not change hover.
			if (mouse.PressedButton != MouseButtons.Middle)
			{
				operation.OnMouseEnter();
			}
		}

		private void onMouseLeave()
		{
			if (mouse.PressedButton != MouseButtons.Middle)
			{
				operation.OnMouseLeave();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			layout.Layout(Size);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			var paintArgs = new AdvancedListViewPaintEventArgs(
				e.Graphics, e.ClipRectangle, DpiScale, Size, Enabled, Focused, style, Content.Size, isScrollBarShown(), Scroll.Position.Y == 0, Scroll.Position.Y == 1);
			var scroll = Scroll.GetPositionPx(Size, Content.Size);
			painter.Paint(paintArgs, scroll);
		}

		private void onFocus()
		{
			Focus();
			EvFocusedByClick?.Invoke();
		}

		private void onDefocus()
		{
			EvDefocus();
		}

		private void onRefreshed()
		{
			// The painter's border animation ticks on a worker thread; Mono's Invalidate must run on the UI thread.
			if (InvokeRequired) { BeginInvoke(new Action(Invalidate)); return; }
			Invalidate();
		}

		private void onCollectionItemChanged()
		{
			// Re-laying out raises the layout's refresh and, when it changes, its content size
			// event, which repaint the body.
			layout.Layout(Size);
		}

		private void onLayoutContentSizeChanged()
		{
			Content.Size = layout.ContentSize;
			Invalidate();
		}

		private void onOperationAutoScroll(Point movement)
		{
			autoScrollMovement = movement;
			// Later requests only replace the movement; the running timer is not restarted.
			if (!autoScrollTimer.Enabled)
			{
				autoScrollTimer.Start();
			}
		}

		private void onOperationAutoScrollEnd()
		{
			autoScrollTimer.Stop();
		}

		private void onAutoScrollTimerTick(object? sender, EventArgs e)
		{
			Scroll.IncreasePositionByPx(autoScrollMovement, ClientSize, Content.Size);
		}
		#endregion
	}

	/// <summary>
	/// Location is in content coordinates, with Scroll holding the pixel offset that was added and
	/// BodySize the client size.
	/// </summary>
	internal struct AdvancedListViewMouseEventArgs
	{
		public int X => Location.X;
		public int Y => Location.Y;
		public readonly Point Location;
		public readonly MouseButtons Button;
		public readonly int Clicks;
		public readonly Keys ModifierKeys;
		public readonly Size BodySize;
		public readonly Point Scroll;
		public readonly float DpiScale;

		public AdvancedListViewMouseEventArgs(Point location, MouseButtons button, int clicks, Keys modifierKeys, Size bodySize, Point scroll, float dpiScale)
		{
			Location = location;
			Button = button;
			Clicks = clicks;
			ModifierKeys = modifierKeys;
			BodySize = bodySize;
			Scroll = scroll;
			DpiScale = dpiScale;
		}
	}

	internal struct AdvancedListViewPaintEventArgs
	{
		public readonly Graphics Graphics;
		public readonly Rectangle ClipRectangle;
		public readonly float DpiScale;
		public readonly Size BodySize;
		public readonly bool BodyEnabled;
		public readonly bool BodyFocused;
		public readonly SqStylePlainBox BodyStyle;
		public readonly Size ContentSize;
		public readonly bool IsScrollBarShown;
		public readonly bool IsScrollTop;
		public readonly bool IsScrollBottom;

		public AdvancedListViewPaintEventArgs(Graphics graphics, Rectangle clipRectangle, float dpiScale, Size bodySize, bool bodyEnabled, bool bodyFocused, SqStylePlainBox bodyStyle, Size contentSize, bool isScrollBarShown, bool isScrollTop, bool isScrollBottom)
		{
			Graphics = graphics;
			ClipRectangle = clipRectangle;
			DpiScale = dpiScale;
			BodySize = bodySize;
			BodyEnabled = bodyEnabled;
			BodyFocused = bodyFocused;
			BodyStyle = bodyStyle;
			ContentSize = contentSize;
			IsScrollBarShown = isScrollBarShown;
			IsScrollTop = isScrollTop;
			IsScrollBottom = isScrollBottom;
		}

		public int DpiRound(float value) => Brabenia.RoundI(value * DpiScale);
	}
}
