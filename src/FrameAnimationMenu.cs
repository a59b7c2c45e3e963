/*
 * Builds the toolbar strip above the frame list. A horizontal group lays out the new-frame and
 * delete-frames buttons, a vertical divider, and the play/pause and onion-skin buttons. A kebab
 * drop-down holding FrameAnimationKebabMenu sits alone at the right edge. Clicks go straight to
 * the view model; play/pause also flips a local flag that picks which of two themed icons the
 * button shows. Theme, language, command availability and settings bindings restyle the buttons,
 * set tooltips, enable them and mark the onion-skin toggle.
 */
using SpriteEditor.ViewModel;
using System;
using System.Drawing;
using SpriteEditor.Windows;
using System.Windows.Forms;

namespace SpriteEditor {
	class FrameAnimationMenu : AdvancedPanel, IDefocusablePanel {
		public DefocusAgent DefocusAgent {
			get;
		} = new DefocusAgent(false);
		private FrameAnimationMenuViewModel vm;

		//Controls
		private AdvancedButton        ctrlNewFrame;
		private AdvancedButton        ctrlDeleteFrames;
		private AdvancedButton        ctrlPlayPause;
		private AdvancedButton        ctrlOnionskin;
		private AdvancedDropDownButton ctrlKebab;
		private AdvancedBorder          border;
		private ControlGroupAlignHorizontal  group;

		private IReadOnlyGuiImage32 iconPlay;
		private IReadOnlyGuiImage32 iconPause;

		private AdvancedToolTip toolTip;

		public FrameAnimationMenu(FrameAnimationMenuViewModel vm) {
			this.vm = vm;

			//Controls
			this.ctrlNewFrame = new AdvancedButton(false);
			this.ctrlNewFrame.EvClicked += vm.NewFrame;
			this.ctrlDeleteFrames = new AdvancedButton(false);
			this.ctrlDeleteFrames.EvClicked += vm.DeleteFrames;
			// Deleting acts on the frames selected in the list, so the click leaves the focus (and
			// with it the frame command target) where it is.
			this.ctrlDeleteFrames.ClickDefocus = false;

			this.border = new AdvancedBorder(Orientation.Vertical);
			// A DPI-scaled horizontal margin keeps the divider clear of the buttons on either
			// side.
			this.border.Margin = this.DpiPadding(4, 0, 4, 0);

			this.ctrlPlayPause = new AdvancedButton(false);
			this.ctrlPlayPause.EvClicked += this.onPlayPauseButtonClicked;
			this.ctrlOnionskin = new AdvancedButton(false);
			this.ctrlOnionskin.EvClicked += vm.ToggleOnionSkinVisibility;

			this.ctrlKebab = new AdvancedDropDownButton(false);
			this.ctrlKebab.MenuStrip = new FrameAnimationKebabMenu(vm);
			// Opening the kebab menu likewise leaves focus where it is.
			this.ctrlKebab.ClickDefocus = false;
			this.ctrlKebab.IsRightAligned = true;

			// The kebab button is left out of the group and placed on its own by setLayout.
			this.group = new ControlGroupAlignHorizontal(new IGroupableComponent[]
			{
				this.ctrlNewFrame,
				this.ctrlDeleteFrames,
				this.border,
				this.ctrlPlayPause,
				this.ctrlOnionskin
			});

			this.Controls.AddRange(this.group.Controls);
			this.Controls.Add(this.ctrlKebab);
			this.Controls.Add(this.DefocusAgent);

			//ルックアンドフィール
			this.toolTip = new AdvancedToolTip(this.Font);
			vm.Bind.Theme.FrameAnimation(this, x =>
			{
				this.toolTip.Style = x.Components.ToolTip;

				this.ctrlNewFrame.Style = x.Components.ImageButton;
				this.ctrlDeleteFrames.Style = x.Components.ImageButton;
				this.ctrlPlayPause.Style = x.Components.ImageButton;
				this.ctrlOnionskin.Style = x.Components.ImageButton;
				this.ctrlKebab.Style = x.Components.ImageButton;
				this.border.ForeColor = x.Components.Window.Border.ToColor();

				//ボタンアイコン
				this.ctrlNewFrame.Image = x.Icons.NewFrame;
				this.ctrlDeleteFrames.Image = x.Icons.DeleteFrames;
				this.ctrlOnionskin.Image = x.Icons.Onionskin;
				// Both icons are kept so the click handler can swap between them; this binding
				// also resets the button to the play icon.
				this.iconPlay = x.Icons.Play;
				this.iconPause = x.Icons.Pause;
				this.ctrlPlayPause.Image = this.iconPlay;
				this.ctrlKebab.Image = x.Icons.Kebab;
			});

			//ツールチップ
			vm.Bind.Language(this, x =>
			{
				this.toolTip.SetToolTip(this.ctrlNewFrame, SpriteEditor.Resources.Text.Cmd_NewFrame);
				this.toolTip.SetToolTip(this.ctrlDeleteFrames, SpriteEditor.Resources.Text.Cmd_DeleteFrames);
				this.toolTip.SetToolTip(this.ctrlPlayPause, SpriteEditor.Resources.Text.Cmd_FramePlayPause);
				this.toolTip.SetToolTip(this.ctrlOnionskin, SpriteEditor.Resources.Text.Cmd_ToggleOnionskinVisible);
			});

			vm.Bind.CommandAvailability(this, x =>
			{
				this.ctrlNewFrame.Enabled = x.Get(SpriteEditor.Domain.Command.CmdName.NewFrame);
				this.ctrlDeleteFrames.Enabled = x.Get(SpriteEditor.Domain.Command.CmdName.DeleteFrames);
				this.ctrlPlayPause.Enabled = x.Get(SpriteEditor.Domain.Command.CmdName.FramePlayPause);
				this.ctrlOnionskin.Enabled = x.Get(SpriteEditor.Domain.Command.CmdName.OnionskinVisible);
			});

			vm.Bind.Settings(this, x =>
			{
				// Selected mirrors the onion-skin visibility setting, so the toggle's state comes
				// from settings rather than from this button's clicks.
				this.ctrlOnionskin.Selected = x.OnionskinVisible;
			});

			this.ctrlPlayPause.Image = this.iconPlay;
			this.setLayout();
		}

		private void setLayout() {
			this.ctrlNewFrame.Size = this.DpiSize(24, 24);
			this.ctrlDeleteFrames.Size = this.DpiSize(24, 24);
			this.ctrlPlayPause.Size = this.DpiSize(24, 24);
			this.ctrlOnionskin.Size = this.DpiSize(24, 24);
			this.ctrlKebab.Size = this.DpiSize(24, 24);

			// The rightmost DpiRound(24) pixels are reserved for the kebab. At a scale where that
			// is 24 and the strip is 200 wide, the group is laid out in 0–176 and the kebab sits
			// at x = 176.
			this.group.UpdateLayout(new Rectangle(0, 0, this.Width - DpiRound(24), this.Height));
			this.ctrlKebab.Location = new Point(this.Width - DpiRound(24), 0);
		}

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);

			this.setLayout();
		}

		/// <summary>
		/// Play state is tracked only here: this button flips it, and it is never read back from
		/// the view model.
		/// </summary>
		private bool isPlaying = false;
		private void onPlayPauseButtonClicked() {
			vm.PlayPause();
			// While playing, the button shows pause; a click switches it to play, and the next
			// click switches it back.
			if(this.isPlaying) {
				this.ctrlPlayPause.Image = this.iconPlay;
			} else {
				this.ctrlPlayPause.Image = this.iconPause;
			}
			this.isPlaying = !this.isPlaying;
		}
	}
}
