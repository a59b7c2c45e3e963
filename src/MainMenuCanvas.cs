/*
 * Builds the Canvas drop-down of the main menu. Bindings on the view model push in each item's
 * caption, enabled state and shortcut hint, and a click calls straight back into the same view
 * model. The menu holds no command logic: it only mirrors state and forwards clicks.
 */
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;

namespace SpriteEditor {
	internal class MainMenuCanvas : ToolStripMenuItem {
		private ToolStripMenuItem itemCanvasResize = new ToolStripMenuItem();
		private ToolStripMenuItem itemGridResize = new ToolStripMenuItem();
		private ToolStripMenuItem itemEnableFrameAnimation = new ToolStripMenuItem();
		private ToolStripMenuItem itemEnableSpriteAnimation = new ToolStripMenuItem();
		private ToolStripMenuItem itemDisableAnimation = new ToolStripMenuItem();

		public MainMenuCanvas(MainMenuCanvasViewModel vm) {
			#region Bind
			// Runs whenever the language binding fires and rebuilds every caption from the
			// resource strings. The trailing ellipsis marks the two items that open a sub-window
			// instead of acting at once.
			vm.Bind.Language(this, x => {
				this.Text = SpriteEditor.Resources.Text.HeaderMenu_Canvas;
				this.itemCanvasResize.Text = SpriteEditor.Resources.Text.Cmd_CanvasResize + "...";
				this.itemGridResize.Text = SpriteEditor.Resources.Text.Cmd_GridResize + "...";
				this.itemEnableFrameAnimation.Text = SpriteEditor.Resources.Text.Cmd_EnableFrameAnimation;
				this.itemEnableSpriteAnimation.Text = SpriteEditor.Resources.Text.Cmd_EnableSpriteAnimation;
				this.itemDisableAnimation.Text = SpriteEditor.Resources.Text.Cmd_DisableAnimation;
			});

			// Each item's Enabled flag follows the availability reported for its command name. A
			// disabled menu item raises no Click, so the view model calls below run only while
			// their command is available.
			vm.Bind.CommandAvailability(this, x => {
				this.itemCanvasResize.Enabled = x.Get(CmdName.ResizeCanvas);
				this.itemGridResize.Enabled = x.Get(CmdName.ResizeGrid);
				this.itemEnableFrameAnimation.Enabled = x.Get(CmdName.EnableFrameAnimation);
				this.itemEnableSpriteAnimation.Enabled = x.Get(CmdName.EnableSpriteAnimation);
				this.itemDisableAnimation.Enabled = x.Get(CmdName.DisableAnimation);
			});

			// ShortcutKeyDisplayString only shows key text beside the caption and does not
			// register the key, so this menu does not react to the key itself.
			vm.Bind.Shortcut(this, x => {
				this.itemCanvasResize.ShortcutKeyDisplayString = x.Get(CmdName.ResizeCanvas);
				this.itemGridResize.ShortcutKeyDisplayString = x.Get(CmdName.ResizeGrid);
				this.itemEnableFrameAnimation.ShortcutKeyDisplayString = x.Get(CmdName.EnableFrameAnimation);
				this.itemEnableSpriteAnimation.ShortcutKeyDisplayString = x.Get(CmdName.EnableSpriteAnimation);
				this.itemDisableAnimation.ShortcutKeyDisplayString = x.Get(CmdName.DisableAnimation);
			});
			#endregion

			this.itemCanvasResize.Click += (x, y) => { vm.ShowSubWindowCanvasSize(); };
			this.itemGridResize.Click += (x, y) => { vm.ShowSubWindowGridSize(); };
			this.itemEnableFrameAnimation.Click += (x, y) => { vm.EnableFrameAnimation(); };
			this.itemEnableSpriteAnimation.Click += (x, y) => { vm.EnableSpriteAnimation(); };
			this.itemDisableAnimation.Click += (x, y) => { vm.DisableAnimation(); };

			this.DropDownItems.Add(this.itemCanvasResize);
			this.DropDownItems.Add(this.itemGridResize);
			// The separator splits the two size sub-windows from the three animation-mode
			// commands.
			this.DropDownItems.Add(new ToolStripSeparator());
			this.DropDownItems.Add(this.itemEnableFrameAnimation);
			this.DropDownItems.Add(this.itemEnableSpriteAnimation);
			this.DropDownItems.Add(this.itemDisableAnimation);
		}
	}
}
