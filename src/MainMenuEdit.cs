/*
 * Builds the Edit drop-down of the main menu from seven command items grouped by separators into
 * undo/redo, clipboard and delete. Captions, enabled state and shortcut labels are set inside
 * callbacks registered with the view model's binder, each item looked up by its CmdName. Clicks
 * forward straight to the matching view model method, so the menu holds no command state of its
 * own beyond the item fields.
 */
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainMenuEdit: ToolStripMenuItem
	{
		private ToolStripMenuItem itemUndo        = new ToolStripMenuItem();
		private ToolStripMenuItem itemRedo        = new ToolStripMenuItem();
		private ToolStripMenuItem itemCut         = new ToolStripMenuItem();
		private ToolStripMenuItem itemCopy        = new ToolStripMenuItem();
		private ToolStripMenuItem itemPaste       = new ToolStripMenuItem();
		private ToolStripMenuItem itemPasteNewLayer = new ToolStripMenuItem();
		private ToolStripMenuItem itemDelete      = new ToolStripMenuItem();

		
		public MainMenuEdit( MainMenuEditViewModel vm )
		{
			// Assigning the header Text here as well as the item captions keeps the top-level
			// "Edit" label in step with the sub-items whenever this callback runs.
			vm.Bind.Language( this , x=>
			{
				Text                    = Resources.Text.HeaderMenu_Edit;
				itemUndo.Text           = Resources.Text.Cmd_Undo;
				itemRedo.Text           = Resources.Text.Cmd_Redo;
				itemCut.Text            = Resources.Text.Cmd_Cut;
				itemCopy.Text           = Resources.Text.Cmd_Copy;
				itemPaste.Text          = Resources.Text.Cmd_Paste;
				itemPasteNewLayer.Text  = Resources.Text.Cmd_PasteNewLayer;
				itemDelete.Text         = Resources.Text.Cmd_Delete;
			});

			vm.Bind.CommandAvailability( this , x=>
			{
				itemUndo.Enabled       = x.Get( CmdName.Undo );
				itemRedo.Enabled       = x.Get( CmdName.Redo );
				itemCut.Enabled        = x.Get( CmdName.Cut );
				itemCopy.Enabled       = x.Get( CmdName.Copy );
				itemPaste.Enabled      = x.Get( CmdName.Paste );
				// The paste-into-new-layer item is gated by CmdName.PasteLayers, the same key its
				// shortcut label uses below.
				itemPasteNewLayer.Enabled = x.Get( CmdName.PasteLayers );
				itemDelete.Enabled     = x.Get( CmdName.Delete );
			});

			vm.Bind.Shortcut( this , x =>
			{
				// ShortcutKeyDisplayString only sets the text shown beside the item; it installs
				// no key handling, so pressing the keys is handled elsewhere.
				itemUndo       .ShortcutKeyDisplayString = x.Get( CmdName.Undo );
				itemRedo       .ShortcutKeyDisplayString = x.Get( CmdName.Redo );
				itemCut        .ShortcutKeyDisplayString = x.Get( CmdName.Cut );
				itemCopy       .ShortcutKeyDisplayString = x.Get( CmdName.Copy );
				itemPaste      .ShortcutKeyDisplayString = x.Get( CmdName.Paste );
				itemPasteNewLayer.ShortcutKeyDisplayString = x.Get( CmdName.PasteLayers );
				itemDelete     .ShortcutKeyDisplayString = x.Get( CmdName.Delete );
			});

			this.itemUndo.Click += (x, y) => vm.Undo();
			this.itemRedo.Click += (x, y) => vm.Redo();
			this.itemCut.Click += (x, y) => vm.Cut();
			this.itemCopy.Click += (x, y) => vm.Copy();
			this.itemPaste.Click += (x, y) => vm.Paste();
			this.itemPasteNewLayer.Click += (x, y) => vm.PasteNewLayer();
			this.itemDelete.Click += (x, y) => vm.Delete();

			// The order of these Add calls is the order shown in the drop-down, and the two
			// separators split it into three groups.
			this.DropDownItems.Add( this.itemUndo );
			this.DropDownItems.Add( this.itemRedo );
			this.DropDownItems.Add( new ToolStripSeparator() );
			this.DropDownItems.Add( this.itemCut );
			this.DropDownItems.Add( this.itemCopy );
			this.DropDownItems.Add( this.itemPaste );
			this.DropDownItems.Add( this.itemPasteNewLayer );
			this.DropDownItems.Add( new ToolStripSeparator() );
			this.DropDownItems.Add( this.itemDelete );
		}
	}
}
