/*
 * Builds the right-click menu for palette colours: duplicate, then cut, copy and paste, then
 * delete, with separators between the groups. Each click calls the matching view-model command.
 * View-model bindings keep the renderer style, the enabled state of each item and the item texts
 * current.
 */
namespace SpriteEditor;

using Domain.Command;

using ViewModel;

internal class PaletteListViewContextMenu : ContextMenuStrip {
	private PaletteListContextMenuViewModel vm;

	private ToolStripMenuItem itemDuplicateColors = new ();
	private ToolStripMenuItem itemCutColors = new ();
	private ToolStripMenuItem itemCopyColors = new ();
	private ToolStripMenuItem itemPasteColors = new ();
	private ToolStripMenuItem itemDeleteColors = new ();

	public PaletteListViewContextMenu (PaletteListContextMenuViewModel vm) {
		this.vm = vm;

		// The renderer is kept in a local variable so the theme binding can restyle it later.
		var renderer = new MenuRenderer ();

		this.Renderer = renderer;

		this.itemDuplicateColors.Click += (x, y) => this.vm.DuplicateColors ();
		this.itemCutColors.Click += (x, y) => this.vm.CutColors ();
		this.itemCopyColors.Click += (x, y) => this.vm.CopyColors ();
		this.itemPasteColors.Click += (x, y) => this.vm.PasteColors ();
		this.itemDeleteColors.Click += (x, y) => this.vm.DeleteColors ();

		this.Items.Add (this.itemDuplicateColors);
		this.Items.Add (new ToolStripSeparator ());
		this.Items.Add (this.itemCutColors);
		this.Items.Add (this.itemCopyColors);
		this.Items.Add (this.itemPasteColors);
		this.Items.Add (new ToolStripSeparator ());
		this.Items.Add (this.itemDeleteColors);

		this.vm.Bind.Theme.Palette (this, x => {
			renderer.Style = x.Components.MenuBar;
		});

		// Each item is enabled only while its command is reported as available.
		this.vm.Bind.CommandAvailability (this, x => {
			this.itemDuplicateColors.Enabled = x.Get (CmdName.DuplicateColors);
			this.itemCutColors.Enabled = x.Get (CmdName.CutColors);
			this.itemCopyColors.Enabled = x.Get (CmdName.CopyColors);
			this.itemPasteColors.Enabled = x.Get (CmdName.PasteColors);
			this.itemDeleteColors.Enabled = x.Get (CmdName.DeleteColors);
		});

		// The texts are read again from the resources each time the language binding fires.
		this.vm.Bind.Language (this, x => {
			this.itemDuplicateColors.Text = Resources.Text.Cmd_DuplicateColors;
			this.itemCutColors.Text = Resources.Text.Cmd_Cut;
			this.itemCopyColors.Text = Resources.Text.Cmd_Copy;
			this.itemPasteColors.Text = Resources.Text.Cmd_Paste;
			this.itemDeleteColors.Text = Resources.Text.Cmd_Delete;
		});
	}
}
