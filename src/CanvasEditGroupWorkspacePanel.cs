/*
 * Hosts the canvas body beside a horizontal and a vertical scrollbar and keeps both in step with
 * the workspace view model. The body is created only once GLPaint is initialized, either right
 * away or from its initialization event, and is then laid out. View-data updates from the model
 * move and size the scrollbar thumbs, and thumb moves send a new scroll point back, with two flags
 * that stop each direction from echoing the other. Painting adds a border and, when disabled, a
 * translucent overlay.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.Domain;
using SpriteEditor.Resources;
using SpriteEditor.Windows;

namespace SpriteEditor {
	class CanvasEditGroupWorkspacePanel : AdvancedPanel, IDefocusablePanel {
		private CanvasEditGroupWorkspaceViewModel vm;
		private UiStateService uiState;
		/// <summary>
		/// Null until GLPaint is initialized; every use checks for null.
		/// </summary>
		private CanvasEditGroupWorkspaceBody? body;

		private AdvancedScrollBarH scrollbarH;
		private AdvancedScrollBarV scrollbarV;
		private AdvancedScrollBarConnector scrollbarConnector;
		/// <summary>
		/// Set while setViewData writes the thumbs, so a thumb event caused by that write is not
		/// sent back to the view model; the next flag guards the reverse path.
		/// </summary>
		private bool isSuspendingSendingScrollToViewModel = false;
		private bool isSuspendingSettingScrollBars = false;

		private bool isDisplayingSprite = false;

		private Color baseColor;
		private Color scrollbar;
		private SqStylePlainBox style = new SqStylePlainBox();

		public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

		public CanvasEditGroupWorkspacePanel(CanvasEditGroupWorkspaceViewModel vm, UiStateService uiState) {
			this.vm = vm;
			this.uiState = uiState;

			scrollbarH = new AdvancedScrollBarH();
			scrollbarV = new AdvancedScrollBarV();
			scrollbarConnector = new AdvancedScrollBarConnector(scrollbarH, scrollbarV);
			scrollbarConnector.EvThumbPositionsChanged += onScrollBarConnecterThumbPositionsChanged;
			Controls.Add(scrollbarH);
			Controls.Add(scrollbarV);
			Controls.Add(DefocusAgent);

			vm.Enabled.Bind(x => {
				Enabled = x;
				if(body != null) {
					body.Enabled = x;
				}
			});
			vm.Bind.Settings(this, x => {
				scrollbarConnector.Enabled = x.ScrollBarsConnected;
			});
			vm.Bind.Theme.CanvasEdit(this, x => {
				baseColor = x.Components.Window.Back.ToColor();
				if(body != null) {
					body.BackColor = x.Body.Back.ToColor();
				}
				BackColor = x.Body.Back.ToColor();
				style = x.Body;
				scrollbarH.Style = x.ScrollBar;
				scrollbarV.Style = x.ScrollBar;
			});
			vm.EvViewDataUpdated += setViewData;

			setLayout();

			// Creating the body needs GLPaint to be ready; otherwise creation waits for
			// EvInitialized.
			if(GLPaint.IsInitialized) {
				initBody();
			} else {
				GLPaint.EvInitialized += initBody;
			}
		}

		protected override void Dispose(bool disposing) {
			body?.Dispose();
			scrollbarH.Dispose();
			scrollbarV.Dispose();
			DefocusAgent.Dispose();
			base.Dispose(disposing);
		}

		private void initBody() {
			body = new CanvasEditGroupWorkspaceBody(vm, uiState);
			// Copies the current enabled state because the Enabled binding may already have fired
			// while body was null.
			body.Enabled = vm.Enabled.Value;
			Controls.Add(body);
			setLayout();
		}

		private void setLayout() {
			// Scrollbars are DpiRound(16) thick and inset by 1 pixel for the border. For example,
			// a 200x100 panel with DpiRound(16)=16 puts scrollbarH at (1,83) sized 183x16, and
			// puts the body at (1,1) sized 182x82.
			scrollbarH.Bounds = new Rectangle(1, Height - DpiRound(16) - 1, Width - DpiRound(16) - 1, DpiRound(16));
			scrollbarV.Bounds = new Rectangle(Width - DpiRound(16) - 1, 1, DpiRound(16), Height - DpiRound(16) - 1);
			if(body != null) {
				body.Bounds = new Rectangle(1, 1, Width - DpiRound(16) - 2, Height - DpiRound(16) - 2);
			}
		}

		private void setViewData() {
			if(isSuspendingSettingScrollBars) return;
			isSuspendingSendingScrollToViewModel = true;

			var data = vm.GetViewData();
			var scroll = data.Scroll;
			// Both thumbs are hidden and disabled when scrolling is off or empty, or when a
			// scrollbar has no length.
			if(!scroll.Enabled || scroll.IsEmpty || scrollbarH.Width <= 0 || scrollbarV.Height <= 0) {
				scrollbarH.ThumbSize = 0;
				scrollbarV.ThumbSize = 0;
				scrollbarH.Enabled = false;
				scrollbarV.Enabled = false;

			} else {
				// A flipped axis mirrors the thumb, so Position.X 0.25 with FlipH gives 0.75.
				// Thumb size maps 0..1 onto 0.1..0.7, so Size.Width 0.5 gives 0.4.
				scrollbarH.ThumbPosition = scroll.FlipH ? 1 - scroll.Position.X : scroll.Position.X;
				scrollbarV.ThumbPosition = scroll.FlipV ? 1 - scroll.Position.Y : scroll.Position.Y;
				scrollbarH.ThumbSize = scroll.Size.Width * 0.6f + 0.1f;
				scrollbarV.ThumbSize = scroll.Size.Height * 0.6f + 0.1f;
				scrollbarH.Enabled = true;
				scrollbarV.Enabled = true;
			}

			isSuspendingSendingScrollToViewModel = false;
		}

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);

			setLayout();
			// Repaints so the border and corner fill follow the new size.
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			if(body != null) {
				// Fills from the body's bottom-right corner, the square where the two scrollbars
				// meet.
				using(var brush = new SolidBrush(scrollbar)) {
					e.Graphics.FillRectangle(brush, body.Right, body.Bottom, Width - body.Width, Height - body.Height);
				}
			}

			Pen pen = new Pen(style.Border.ToColor());
			try { e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1); } finally { pen?.Dispose(); }


			if(!Enabled) {
				// Alpha is 255 minus DisabledOpacity, so a DisabledOpacity of 55 gives the window
				// back color at alpha 200.
				using(var brushOverlay = new SolidBrush(Color.FromArgb(255 - style.DisabledOpacity, baseColor.R, baseColor.G, baseColor.B))) {
					e.Graphics.FillRectangle(brushOverlay, e.ClipRectangle);
				}
			}
		}

		private void onScrollBarConnecterThumbPositionsChanged() {
			if(isSuspendingSendingScrollToViewModel) return;
			// Set during SetScroll so that any view-data update it raises is ignored by
			// setViewData and does not rewrite the thumbs that were just moved.
			isSuspendingSettingScrollBars = true;
			vm.SetScroll(new PointF(scrollbarH.ThumbPosition, scrollbarV.ThumbPosition));
			isSuspendingSettingScrollBars = false;
		}
	}
}
