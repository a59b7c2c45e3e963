/*
 * Right-click menu for the layer list offering rename, duplicate, merge down, cut, copy, paste and
 * delete, where each click forwards to the matching view-model method. Bindings keep each item's
 * text, enabled state and shortcut hint current with language, command availability and shortcut
 * settings, and keep the renderer's style current with the theme. Items are added in a fixed
 * order, split into groups by separators.
 */
namespace SpriteEditor;

using System.Windows.Forms;
using SpriteEditor.ViewModel;

class LayerListListViewContextMenu : ContextMenuStrip
{
	LayerListListContextMenuViewModel vm;

	/// <summary>
	/// One item per layer command; each gets its text only when the language binding runs.
	/// </summary>
	ToolStripMenuItem
		itemRenameLayer = new(),
		itemDuplicateLayers = new(),
		itemMergeDown = new(),
		itemCutLayers = new(),
		itemCopyLayers = new(),
		itemPasteLayers = new(),
		itemDeleteLayers = new();

	MenuRenderer renderer;



	public LayerListListViewContextMenu(LayerListListContextMenuViewModel vm)
	{
		this.vm = vm;

		renderer = new();



		itemRenameLayer.Click += (x, y) => vm.ShowDialogRenameLayer();
		itemDuplicateLayers.Click += (x, y) => vm.DuplicateLayers();
		itemMergeDown.Click += (x, y) => vm.MergeDown();
		itemCutLayers.Click += (x, y) => vm.CutLayers();
		itemCopyLayers.Click += (x, y) => vm.CopyLayers();
		itemPasteLayers.Click += (x, y) => vm.PasteLayers();
		itemDeleteLayers.Click += (x, y) => vm.DeleteLayers();



		vm.Bind.Theme.LayerList(this, x =>
		{
			renderer.Style = x.Components.MenuBar;
		});

		vm.Bind.Language(this, x =>
		{
			// The trailing ellipsis marks that rename opens a dialog rather than acting at once.
			itemRenameLayer.Text = Resources.Text.Cmd_RenameLayer + "...";
			itemDuplicateLayers.Text = Resources.Text.Cmd_DuplicateLayers;
			itemMergeDown.Text = Resources.Text.Cmd_LayerMergeDown;
			itemCutLayers.Text = Resources.Text.Cmd_Cut;
			itemCopyLayers.Text = Resources.Text.Cmd_Copy;
			itemPasteLayers.Text = Resources.Text.Cmd_Paste;
			itemDeleteLayers.Text = Resources.Text.Cmd_Delete;
		});

		vm.Bind.CommandAvailability(this, x =>
		{
			itemRenameLayer.Enabled = x.Get(Domain.Command.CmdName.RenameLayer);
			itemDuplicateLayers.Enabled = x.Get(Domain.Command.CmdName.DuplicateLayers);
			itemMergeDown.Enabled = x.Get(Domain.Command.CmdName.LayerMergeDown);
			itemCutLayers.Enabled = x.Get(Domain.Command.CmdName.CutLayers);
			itemCopyLayers.Enabled = x.Get(Domain.Command.CmdName.CopyLayers);
			itemPasteLayers.Enabled = x.Get(Domain.Command.CmdName.PasteLayers);
			itemDeleteLayers.Enabled = x.Get(Domain.Command.CmdName.DeleteLayers);
		});

		vm.Bind.Shortcut(this, x =>
		{
			// Shortcut hints are looked up under general command names such as Rename, Duplicate
			// and Cut, not the layer-specific names used for enabling; merge down is the one item
			// that uses the same name for both.
			itemRenameLayer.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Rename);
			itemDuplicateLayers.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Duplicate);
			itemMergeDown.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.LayerMergeDown);
			itemCutLayers.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Cut);
			itemCopyLayers.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Copy);
			itemPasteLayers.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Paste);
			itemDeleteLayers.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Delete);
		});



		Items.Add(itemRenameLayer);
		Items.Add(new ToolStripSeparator());

		Items.Add(itemDuplicateLayers);
		Items.Add(itemMergeDown);
		Items.Add(new ToolStripSeparator());

		Items.Add(itemCutLayers);
		Items.Add(itemCopyLayers);
		Items.Add(itemPasteLayers);
		Items.Add(new ToolStripSeparator());

		Items.Add(itemDeleteLayers);



		// The same renderer instance is styled by the theme binding, so later theme changes
		// restyle this menu through it.
		Renderer = renderer;
	}
}
