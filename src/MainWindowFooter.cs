/*
 * Draws the main window's status bar by hand: the view model's edit information on the left, its
 * canvas information on the right, and zoom-in and zoom-out buttons pinned to the right edge.
 * Theme bindings supply the styles, icons and transparency pattern that painting reads. The
 * display-data event only invalidates the panel, so the next paint pulls fresh items. Zoom button
 * enabling combines two pairs of command availabilities with the sprite playback flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;
using Text = SpriteEditor.Resources.Text;

namespace SpriteEditor {
	internal class MainWindowFooter : AdvancedPanel, IDefocusablePanel {
		private MainWindowFooterViewModel vm;
		private SqStylePlainBox? style = null;
		private SqStyleDuoColor? transparentPattern = null;

		public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

		private AdvancedButton btZoomIn = new AdvancedButton(false);
		private AdvancedButton btZoomOut = new AdvancedButton(false);

		private AdvancedToolTip toolTip;
		/// <summary>
		/// The theme binding fills this with the Cursor, Size and Canvas icons.
		/// generateDrawerContent looks icons up here by an item's icon type.
		/// </summary>
		private Dictionary<StatusDisplayIconType, IReadOnlyGuiImage32> icons = new Dictionary<StatusDisplayIconType, IReadOnlyGuiImage32>();
		private StringFormat sfLeft;
		private StringFormat sfRight;

		/// <summary>
		/// These are cached inputs for setZoomEnabled. The availability binding and the playback
		/// binding fire separately, and each must see the other's last value.
		/// </summary>
		private bool isPlayingSprite = false;
		private bool zoomInEnabled = false;
		private bool zoomOutEnabled = false;
		private bool zoomInSpriteEnabled = false;
		private bool zoomOutSpriteEnabled = false;

		public MainWindowFooter(MainWindowFooterViewModel vm) {
			this.vm = vm;

			// Everything is repainted in OnPaint on each data change, and double buffering keeps
			// that repaint from flickering.
			this.DoubleBuffered = true;

			this.Height = this.DpiRound(28);
			this.Padding = this.DpiPadding(0, 4, 0, 4);

			this.btZoomIn.EvClicked += vm.ZoomIn;
			this.btZoomOut.EvClicked += vm.ZoomOut;

			this.Controls.Add(this.btZoomIn);
			this.Controls.Add(this.btZoomOut);
			this.Controls.Add(this.DefocusAgent);

			this.toolTip = new AdvancedToolTip(this.Font);

			#region Bind
			vm.Bind.Language(this, x => {
				this.toolTip.SetToolTip(this.btZoomIn, SpriteEditor.Resources.Text.ToolTip_ZoomIn);
				this.toolTip.SetToolTip(this.btZoomOut, SpriteEditor.Resources.Text.ToolTip_ZoomOut);
			});
			vm.Bind.Theme.MainFooter(this, x => {
				this.style = x.Components.Window;
				this.BackColor = x.Components.Window.Back.ToColor();

				this.toolTip.Style = x.Components.ToolTip;

				this.btZoomIn.Style = x.Components.ImageButton;
				this.btZoomOut.Style = x.Components.ImageButton;

				this.btZoomIn.Image = x.Icons.ZoomIn;
				this.btZoomOut.Image = x.Icons.ZoomOut;

				this.icons[StatusDisplayIconType.Cursor] = x.Icons.Cursor;
				this.icons[StatusDisplayIconType.Size] = x.Icons.RectSize;
				this.icons[StatusDisplayIconType.Canvas] = x.Icons.Canvas;

				this.transparentPattern = x.TransparentPattern;
			});

			vm.Bind.CommandAvailability(this, x => {
				this.zoomInEnabled = x.Get(CmdName.ZoomIn);
				this.zoomOutEnabled = x.Get(CmdName.ZoomOut);
				this.zoomInSpriteEnabled = x.Get(CmdName.ZoomInSprite);
				this.zoomOutSpriteEnabled = x.Get(CmdName.ZoomOutSprite);
				this.setZoomEnabled();
			});
			vm.IsPlayingSprite.Bind(this, x => {
				this.isPlayingSprite = x;
				this.setZoomEnabled();
			});

			// This only invalidates; content is read from EditInfo and CanvasInfo during the next
			// paint.
			vm.EvDisplayDataChanged += this.Invalidate;
			#endregion

			this.sfLeft = new StringFormat();
			this.sfLeft.Alignment = StringAlignment.Near;
			this.sfLeft.LineAlignment = StringAlignment.Center;
			this.sfRight = new StringFormat();
			this.sfRight.Alignment = StringAlignment.Far;
			this.sfRight.LineAlignment = StringAlignment.Center;

			this.setLayout();
		}

		protected override void Dispose(bool disposing) {
			this.sfLeft.Dispose();
			this.sfRight.Dispose();
			base.Dispose(disposing);
		}


		/// <summary>
		/// Pins both buttons to the right edge and centres them vertically. At scale 1 with an 800
		/// by 28 client area, the icon size is 24, zoom-in sits at (776, 2) and zoom-out at (752,
		/// 2).
		/// </summary>
		private void setLayout() {
			var iconSize = this.DpiRound(24);
			this.btZoomIn.Bounds = new Rectangle(
				this.ClientSize.Width - iconSize,
				this.ClientSize.Height / 2 - iconSize / 2,
				iconSize,
				iconSize
			);
			this.btZoomOut.Bounds = new Rectangle(
				this.ClientSize.Width - iconSize * 2,
				this.ClientSize.Height / 2 - iconSize / 2,
				iconSize,
				iconSize
			);
			this.Invalidate();
		}

		/// <summary>
		/// While a sprite plays, the sprite-zoom command availability decides; otherwise the
		/// canvas-zoom availability does.
		/// </summary>
		private void setZoomEnabled() {
			this.btZoomIn.Enabled = this.isPlayingSprite ? this.zoomInSpriteEnabled : this.zoomInEnabled;
			this.btZoomOut.Enabled = this.isPlayingSprite ? this.zoomOutSpriteEnabled : this.zoomOutEnabled;
		}


		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			this.setLayout();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			var g = e.Graphics;
			int left = 0;
			int top = this.DpiRound(4);
			// Drawing stops 4 scaled pixels left of the zoom-out button. At scale 1 with zoom-out
			// at 752 and a height of 28, the rectangle is 748 wide, starts at y 4 and is 20 tall.
			int right = this.btZoomOut.Location.X - this.DpiRound(4);
			int height = this.Height - top * 2;

			var cLeft = new List<FooterDrawerContent>();
			var items = this.vm.EditInfo;
			foreach (var item in items.Items) {
				cLeft.Add(this.generateDrawerContent(g, item, height));
			}
			var dLeft = new FooterDrawer(cLeft);
			dLeft.PaintLeft(g, new Rectangle(left, top, right, height), this.style!.Border);

			var cRight = new List<FooterDrawerContent>();
			items = this.vm.CanvasInfo;
			foreach (var item in items.Items) {
				cRight.Add(this.generateDrawerContent(g, item, height));
			}
			// Both drawers get the same rectangle; the left and right groups differ only in which
			// Paint method is called.
			var dRight = new FooterDrawer(cRight);
			dRight.PaintRight(g, new Rectangle(left, top, right, height), this.style!.Border);
		}

		/// <summary>
		/// Turns one status item into drawer elements according to its concrete type: text alone,
		/// or an icon or colour swatch followed by one or two texts. An item of any other type
		/// yields content with no elements.
		/// </summary>
		private FooterDrawerContent generateDrawerContent(Graphics g, IStatusDisplayItem item, int height) {
			var ls = new List<IFooterDrawerElement>();
			if (item is StatusDisplayItemText text) {
				ls.Add(new FooterDrawerElementText(text.Text, 0, this.Font, this.style!.Text, g));
			} else if (item is StatusDisplayItemIconText iconText) {
				ls.Add(new FooterDrawerElementIcon(this.icons[iconText.Icon], this.DpiRound(2), iconText.Icon, this.DpiScale));
				ls.Add(new FooterDrawerElementText(iconText.Text, 0, this.Font, this.style!.Text, g));
			} else if (item is StatusDisplayItemIconTextText iconTextText) {
				ls.Add(new FooterDrawerElementIcon(this.icons[iconTextText.Icon], this.DpiRound(2), iconTextText.Icon, this.DpiScale));
				ls.Add(new FooterDrawerElementText(iconTextText.Text0, 0, this.Font, this.style!.Text, g));
				ls.Add(new FooterDrawerElementText(iconTextText.Text1, 0, this.Font, this.style!.Text, g));
			} else if (item is StatusDisplayItemColorText colorText) {
				// The swatch gets twice the row height; with a 20-pixel row that is 40.
				ls.Add(new FooterDrawerElementColor(colorText.Color, this.DpiRound(4), colorText.RgbVisible, height * 2, this.transparentPattern!.Value));
				ls.Add(new FooterDrawerElementText(colorText.Text, 0, this.Font, this.style!.Text, g));
			}
			return new FooterDrawerContent(ls);
		}
	}
}
