/*
 * Builds the drop-down menu behind the animation toolbar's kebab button. It holds four items whose
 * clicks call the matching view-model commands. Their text, enabled state, shortcut text and
 * renderer style come from view-model bindings.
 */
using System.Windows.Forms;

using SpriteEditor.ViewModel;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;

namespace SpriteEditor
{
	class FrameAnimationKebabMenu : ContextMenuStrip
	{
		private MenuRenderer renderer;

		private ToolStripMenuItem itemAnimationSpeed = new ToolStripMenuItem();
		private ToolStripMenuItem itemDisable        = new ToolStripMenuItem();
		private ToolStripMenuItem itemEditorSettings = new ToolStripMenuItem();
		private ToolStripMenuItem itemLayoutSettings = new ToolStripMenuItem();

		public FrameAnimationKebabMenu(FrameAnimationMenuViewModel vm)
		{
			this.renderer = new MenuRenderer();

			this.itemAnimationSpeed.Click += (x, y) => vm.ShowAnimationSpeed();
			this.itemDisable       .Click += (x, y) => vm.DisableAnimation();
			this.itemEditorSettings.Click += (x, y) => vm.ShowEditorSettings();
			this.itemLayoutSettings.Click += (x, y) => vm.ShowLayoutSettings();

			vm.Bind.Theme.FrameAnimation(this, x =>
			{
				this.renderer.Style = x.Components.MenuBar;
			});

			vm.Bind.Language(this, x =>
			{
				// Items that open a dialog get a trailing ellipsis; the disable item acts at once
				// and has none.
				this.itemAnimationSpeed.Text = SpriteEditor.Resources.Text.Cmd_AnimationSpeed + "...";
				this.itemDisable       .Text = SpriteEditor.Resources.Text.Cmd_DisableAnimation;
				this.itemEditorSettings.Text = SpriteEditor.Resources.Text.Cmd_EditorSettings_InPanel + "...";
				this.itemLayoutSettings.Text = SpriteEditor.Resources.Text.Cmd_LayoutSettings + "...";
			});

			vm.Bind.CommandAvailability(this, x =>
			{
				// Each item's Enabled follows the availability of its own command name.
				this.itemAnimationSpeed.Enabled = x.Get(CmdName.AnimationSpeed);
				this.itemDisable       .Enabled = x.Get(CmdName.DisableAnimation);
				this.itemEditorSettings.Enabled = x.Get(CmdName.EditorSettings);
				this.itemLayoutSettings.Enabled = x.Get(CmdName.LayoutSettings);
			});

			vm.Bind.Shortcut(this, x =>
			{
				// Only the animation speed item shows a shortcut.
				this.itemAnimationSpeed.ShortcutKeyDisplayString = x.Get(CmdName.AnimationSpeed);
			});

			this.Items.Add(this.itemAnimationSpeed);
			this.Items.Add(this.itemDisable);
			// The separator splits the two animation commands from the two settings items.
			this.Items.Add(new ToolStripSeparator());
			this.Items.Add(this.itemEditorSettings);
			this.Items.Add(this.itemLayoutSettings);
			// The menu draws through its own MenuRenderer, the same instance whose Style the theme
			// binding replaces.
			this.Renderer = this.renderer;
		}
	}
}
