/*
 * Hosts one color-picker body and keeps it in two-way sync with the view model. setTool builds the
 * body, seeds it with the current enabled state and color, and subscribes to its events. The
 * constructor's bindings push later view-model changes into the body. User edits flow back through
 * onBodyColorChanged. The isSuspending flag blocks that path while this panel is writing into the
 * body, so the view model is not handed its own value back.
 */
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
	class ColorPickerPanel : AdvancedPanel, IMainPanel
	{
		public PanelHighlightAgent Highlight
		{get;}

		private ColorPickerBody? body = null;
		private bool isSuspending = false;

		private ColorPickerViewModel vm;
		private UiStateService uiState;

		public ColorPickerPanel(ColorPickerViewModel vm, UiStateService uiState)
		{
			this.vm = vm;
			this.uiState = uiState;

			this.Highlight = new PanelHighlightAgent(this);
			this.Controls.AddRange(this.Highlight.Controls);

			setTool(ColorPickerType.ColorWheel);

			vm.Bind.Theme.ColorPicker(this, x =>
			{
				this.BackColor = x.Components.Window.Back.ToColor();
				this.Highlight.Style = x.Components.PanelHighLight;

				if (this.body != null) this.body.ColorViewBoxBgPattern = x.TransparentPattern;
			});

			vm.Enabled.Bind(x =>
			{
				if (this.body != null) this.body.IsEnabled = x;
			});

			vm.CurrentColor.Bind(x =>
			{
				if (this.body != null)
				{
					this.isSuspending = true;
					// A null current color means no color is selected, so the body is put in
					// transparent mode and shown the transparent color.
					if (x != null)
					{
						this.body.TransparentMode = false;
						this.body.SetColor(x ?? BrabeniaColor.Transparent);

						var mousePos = Cursor.Position;
						// Panel bounds are taken in screen coordinates to match Cursor.Position.
						// For a panel whose top-left is at screen (100, 200) with size 150×150, a
						// cursor at (180, 260) is inside, so the status bar is refreshed.
						var bounds = new Rectangle(this.PointToScreen(Point.Empty), this.Size);
						if (bounds.Contains(mousePos))
						{
							vm.SendInfoToStatusBar(this.body.Color);
						}
					}
					else
					{
						this.body.TransparentMode = true;
						this.body.SetColor(BrabeniaColor.Transparent);
					}
					this.isSuspending = false;
				}
			});
		}

		private void setTool(ColorPickerType type)
		{
			if (this.body != null)
			{
				// Asking for the type already shown keeps the existing body and its subscriptions.
				if (this.body.Type == type) return;

				this.Controls.Remove(this.body);
				this.body.Dispose();
				this.body = null;
			}

			switch (type)
			{
				case ColorPickerType.ColorWheel:
					this.body = new ColorPickerBodyWheel();
				break;
				
				case ColorPickerType.RgbSliders:
				break;
			}
			this.Controls.Add(this.body);

			if (this.body != null)
			{
				this.isSuspending = true;
				this.body.IsEnabled = this.vm.Enabled.Value;
				// Seeding happens under isSuspending so the initial SetColor is not taken for a
				// user edit.
				this.body.TransparentMode = (this.vm.CurrentColor.Value == null);
				this.body.SetColor(this.vm.CurrentColor.Value ?? BrabeniaColor.Transparent);
				this.body.EvColorChanged += this.onBodyColorChanged;
				this.body.EvColorCanceled += this.onBodyColorCanceled;
				this.body.EvMouseEnter += this.onBodyMouseEnter;
				this.body.EvMouseLeave += this.onBodyMouseLeave;
				this.body.EvDragStart += this.onBodyDragStart;
				this.body.EvDragEnd += this.onBodyDragEnd;
				this.isSuspending = false;

				this.setLayout();
			}
		}

		private void setLayout()
		{
			if (this.body != null)
			{
				this.body.Location = Point.Empty;
				this.body.Size = this.Size;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			this.setLayout();
		}

		private void onBodyColorChanged(BrabeniaColor color)
		{
			if (!this.isSuspending)
			{
				this.vm.SetColor(color);
				this.vm.SendInfoToStatusBar(this.body.Color);
			}
		}

		private void onBodyColorCanceled()
		{
		}

		private void onBodyMouseEnter()
		{
			if (this.body != null && this.body.IsEnabled)
			{
				this.vm.SendInfoToStatusBar(this.body.Color);
			}
		}

		private void onBodyMouseLeave()
		{
			if (this.body != null && this.body.IsEnabled)
			{
				this.vm.ClearStatusBar();
			}
		}

		private void onBodyDragStart()
		{
			this.uiState.DragStart();
		}

		private void onBodyDragEnd()
		{
			this.uiState.DragEnd();
		}
	}
}
