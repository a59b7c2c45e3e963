/*
 * Builds the File drop-down, covering new, open, recent files, save, export and quit, plus an Open
 * Recent submenu rebuilt from the settings' RecentFiles list. Captions, enabled state and shortcut
 * labels come from binder callbacks keyed by CmdName, and clicks forward to view model methods.
 * Open Recent is enabled only when its command is available and it has at least one entry. These
 * two conditions arrive through different callbacks, so the availability flag is kept in a field
 * that both callbacks read.
 */
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainMenuFile: ToolStripMenuItem
	{
		/// <summary>
		/// Last value reported for CmdName.CanvasOpenRecent, kept so the settings callback can
		/// recompute the Open Recent state without its own availability data.
		/// </summary>
		private bool openRecentAvail;

		private ToolStripMenuItem itemNew         = new ToolStripMenuItem();
		private ToolStripMenuItem itemNewFromClipboard=new ToolStripMenuItem();
		private ToolStripMenuItem itemOpen        = new ToolStripMenuItem();
		private ToolStripMenuItem itemOpenRecent  = new ToolStripMenuItem();
		private ToolStripMenuItem itemSave        = new ToolStripMenuItem();
		private ToolStripMenuItem itemSaveAs      = new ToolStripMenuItem();
		private ToolStripMenuItem itemOutputAsPng = new ToolStripMenuItem();
		private ToolStripMenuItem itemOutputFrames= new ToolStripMenuItem();
		private ToolStripMenuItem itemQuit        = new ToolStripMenuItem();

		
		public MainMenuFile( MainMenuFileViewModel vm )
		{
			vm.Bind.Language( this , x=>
			{
				Text                                = Resources.Text.HeaderMenu_File;
				itemNew.Text                        = Resources.Text.Cmd_New + "...";
				itemNewFromClipboard.Text           = Resources.Text.Cmd_NewFromClipboard;
				itemOpen.Text                       = Resources.Text.Cmd_Open + "...";
				itemOpenRecent.Text                 = Resources.Text.Cmd_OpenRecent;
				itemSave.Text                       = Resources.Text.Cmd_Save;
				itemSaveAs.Text                     = Resources.Text.Cmd_SaveAs + "...";
				itemOutputAsPng.Text                = Resources.Text.Cmd_ExportImage + "...";
				itemOutputFrames.Text               = Resources.Text.Cmd_ExportImageSequence + "...";
				itemQuit.Text                       = Resources.Text.Cmd_Quit;
			});

			vm.Bind.CommandAvailability( this , x=>
			{
				this.openRecentAvail            = x.Get( CmdName.CanvasOpenRecent );
				this.itemNew.Enabled            = x.Get( CmdName.CanvasNew );
				this.itemNewFromClipboard.Enabled=x.Get( CmdName.CanvasNewFromClipboard );
				this.itemOpen.Enabled           = x.Get( CmdName.CanvasOpen );
				// Both conditions must hold: with the command available but zero recent entries,
				// the submenu stays disabled.
				this.itemOpenRecent.Enabled     = this.openRecentAvail && this.itemOpenRecent.DropDownItems.Count>0;
				this.itemSave.Enabled           = x.Get( CmdName.CanvasSave );
				this.itemSaveAs.Enabled         = x.Get( CmdName.CanvasSaveAs );
				this.itemOutputAsPng.Enabled    = x.Get( CmdName.ExportImage );
				this.itemOutputFrames.Enabled   = x.Get( CmdName.ExportImageSequence );
				this.itemQuit.Enabled           = x.Get( CmdName.Quit );
			});

			// Open Recent gets no shortcut label here, because it only opens a submenu.
			vm.Bind.Shortcut( this , x =>
			{
				itemNew               .ShortcutKeyDisplayString = x.Get( CmdName.CanvasNew );
				itemNewFromClipboard  .ShortcutKeyDisplayString = x.Get( CmdName.CanvasNewFromClipboard );
				itemOpen              .ShortcutKeyDisplayString = x.Get( CmdName.CanvasOpen );
				itemSave              .ShortcutKeyDisplayString = x.Get( CmdName.CanvasSave );
				itemSaveAs            .ShortcutKeyDisplayString = x.Get( CmdName.CanvasSaveAs );
				itemOutputAsPng       .ShortcutKeyDisplayString = x.Get( CmdName.ExportImage );
				itemOutputFrames      .ShortcutKeyDisplayString = x.Get( CmdName.ExportImageSequence );
				itemQuit              .ShortcutKeyDisplayString = x.Get( CmdName.Quit );
			});

			vm.Bind.Settings( this , x =>
			{
				// Clearing first means each settings callback replaces the list instead of
				// appending duplicates of earlier entries.
				itemOpenRecent.DropDownItems.Clear();
				foreach( var f in x.RecentFiles )
				{
					var menu = new ToolStripMenuItem();
					menu.Text = f;
					menu.Click += (sender,y) =>
					{
						// The path is read back from the clicked item's Text rather than from the
						// loop variable, and a null Text is skipped so OpenRecent is never called
						// with null.
						if( sender is ToolStripMenuItem item && item.Text!=null ) vm.OpenRecent( item.Text );
					};
					itemOpenRecent.DropDownItems.Add( menu );
				}
				// Recomputed here because the entry count just changed. An emptied list disables
				// the submenu even when the command is available.
				itemOpenRecent.Enabled = this.openRecentAvail && itemOpenRecent.DropDownItems.Count>0;
			});

			this.itemNew.Click += (x, y) => vm.New();
			this.itemNewFromClipboard.Click += (x, y) => vm.NewFromClipboard();
			// Open Recent gets no Click handler of its own; the entries added in the settings
			// callback do the opening.
			this.itemOpen.Click += (x, y) => vm.Open();

			this.itemSave.Click += (x, y) => vm.Save();
			this.itemSaveAs.Click += (x, y) => vm.SaveAs();
			this.itemOutputAsPng.Click += (x, y) => vm.ExportAsPng();
			this.itemOutputFrames.Click += (x, y) => vm.ExportFrames();
			this.itemQuit.Click += (x, y) => vm.Quit();

			// Display order differs from field order: New from Clipboard sits in its own group
			// after Open Recent, and separators split off the save and export groups and Quit.
			this.DropDownItems.Add( this.itemNew );
			this.DropDownItems.Add( this.itemOpen );
			this.DropDownItems.Add( this.itemOpenRecent );
			this.DropDownItems.Add( new ToolStripSeparator() );
			this.DropDownItems.Add( this.itemNewFromClipboard );
			this.DropDownItems.Add( new ToolStripSeparator() );
			this.DropDownItems.Add( this.itemSave );
			this.DropDownItems.Add( this.itemSaveAs );
			this.DropDownItems.Add( new ToolStripSeparator() );
			this.DropDownItems.Add( this.itemOutputAsPng );
			this.DropDownItems.Add( this.itemOutputFrames );
			this.DropDownItems.Add( new ToolStripSeparator() );
			this.DropDownItems.Add( this.itemQuit );
		}
	}
}
