/*
 * Builds the context menu for the frame list: seven items in four separated groups (rename,
 * duplicate, clipboard, delete). Each click forwards to one view-model frame command. Text,
 * availability and shortcut text come from view-model bindings, and the menu's MenuRenderer takes
 * its style from the theme binding.
 */
using SpriteEditor.Resources;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor
{
	class FrameAnimationListViewContextMenu : ContextMenuStrip
	{
		private MenuRenderer renderer;

		private ToolStripMenuItem itemRename          = new ToolStripMenuItem();
		private ToolStripMenuItem itemDuplicateFrames = new ToolStripMenuItem();
		private ToolStripMenuItem itemDuplicateLinked = new ToolStripMenuItem();
		private ToolStripMenuItem itemCutFrames       = new ToolStripMenuItem();
		private ToolStripMenuItem itemCopyFrames      = new ToolStripMenuItem();
		private ToolStripMenuItem itemPasteFrames     = new ToolStripMenuItem();
		private ToolStripMenuItem itemDeleteFrames    = new ToolStripMenuItem();

		public FrameAnimationListViewContextMenu(FrameAnimationListContextMenuViewModel vm)
		{
			this.renderer = new MenuRenderer();

			// The handlers capture vm, so each click goes to the view model given to this menu at
			// construction.
			this.itemRename         .Click += (x, y) => vm.ShowDialogRenameFrame();
			this.itemDuplicateFrames.Click += (x, y) => vm.DuplicateFrames();
			this.itemDuplicateLinked.Click += (x, y) => vm.DuplicateLinked();
			this.itemCutFrames      .Click += (x, y) => vm.CutFrames();
			this.itemCopyFrames     .Click += (x, y) => vm.CopyFrames();
			this.itemPasteFrames    .Click += (x, y) => vm.PasteFrames();
			this.itemDeleteFrames   .Click += (x, y) => vm.DeleteFrames();

			vm.Bind.Language(this, x =>
			{
				// Only rename opens a dialog, so only it gets an ellipsis.
				this.itemRename         .Text = SpriteEditor.Resources.Text.Cmd_RenameFrame + "...";
				this.itemDuplicateFrames.Text = SpriteEditor.Resources.Text.Cmd_DuplicateFrames;
				this.itemDuplicateLinked.Text = SpriteEditor.Resources.Text.Cmd_DuplicateLinkedFrames;
				this.itemCutFrames      .Text = SpriteEditor.Resources.Text.Cmd_Cut;
				this.itemCopyFrames     .Text = SpriteEditor.Resources.Text.Cmd_Copy;
				this.itemPasteFrames    .Text = SpriteEditor.Resources.Text.Cmd_Paste;
				this.itemDeleteFrames   .Text = SpriteEditor.Resources.Text.Cmd_DeleteFrames;
			});

			vm.Bind.Theme.FrameAnimation(this, x =>
			{
				this.renderer.Style = x.Components.MenuBar;
			});

			vm.Bind.CommandAvailability(this, x =>
			{
				// Availability is checked under frame-specific command names such as CutFrames and
				// DeleteFrames.
				this.itemRename         .Enabled = x.Get(CmdName.RenameFrame);
				this.itemDuplicateFrames.Enabled = x.Get(CmdName.DuplicateFrames);
				this.itemDuplicateLinked.Enabled = x.Get(CmdName.DuplicateLinkedFrame);
				this.itemCutFrames      .Enabled = x.Get(CmdName.CutFrames);
				this.itemCopyFrames     .Enabled = x.Get(CmdName.CopyFrames);
				this.itemPasteFrames    .Enabled = x.Get(CmdName.PasteFrames);
				this.itemDeleteFrames   .Enabled = x.Get(CmdName.DeleteFrames);
			});

			vm.Bind.Shortcut(this, x =>
			{
				// Shortcut text is read under the general command names (Rename, Duplicate, Cut,
				// Copy, Paste, Delete), not the frame-specific ones used for availability. The
				// linked duplicate is the one exception and uses DuplicateLinkedFrame for both.
				this.itemRename         .ShortcutKeyDisplayString = x.Get(CmdName.Rename);
				this.itemDuplicateFrames.ShortcutKeyDisplayString = x.Get(CmdName.Duplicate);
				this.itemDuplicateLinked.ShortcutKeyDisplayString = x.Get(CmdName.DuplicateLinkedFrame);
				this.itemCutFrames      .ShortcutKeyDisplayString = x.Get(CmdName.Cut);
				this.itemCopyFrames     .ShortcutKeyDisplayString = x.Get(CmdName.Copy);
				this.itemPasteFrames    .ShortcutKeyDisplayString = x.Get(CmdName.Paste);
				this.itemDeleteFrames   .ShortcutKeyDisplayString = x.Get(CmdName.Delete);
			});

			this.Items.Add(this.itemRename);
			this.Items.Add(new ToolStripSeparator());
			this.Items.Add(this.itemDuplicateFrames);
			this.Items.Add(this.itemDuplicateLinked);
			this.Items.Add(new ToolStripSeparator());
			this.Items.Add(this.itemCutFrames);
			this.Items.Add(this.itemCopyFrames);
			this.Items.Add(this.itemPasteFrames);
			this.Items.Add(new ToolStripSeparator());
			this.Items.Add(this.itemDeleteFrames);
			// Set after the items are added; this is the same renderer instance whose Style the
			// theme binding updates.
			this.Renderer = this.renderer;
		}
	}
}
