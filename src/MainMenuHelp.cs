/*
 * Builds the Help drop-down with a manual item and an about item, wiring clicks to the view model
 * and refreshing captions, enabled state and shortcut label through binder callbacks keyed by
 * CmdName.
 */
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainMenuHelp: ToolStripMenuItem
	{
		private ToolStripMenuItem itemManual  = new ToolStripMenuItem();
		private ToolStripMenuItem itemAbout   = new ToolStripMenuItem();

		
		public MainMenuHelp( MainMenuHelpViewModel vm )
		{
			this.itemManual.Click += (x, y) => vm.OpenManual();
			this.itemAbout .Click += (x, y) => vm.ShowSubWindowAbout();
			
			vm.Bind.Language( this , x=>
			{
				Text                = Resources.Text.HeaderMenu_Help;
				itemManual.Text     = Resources.Text.Cmd_OpenManual;
				itemAbout.Text      = Resources.Text.Cmd_About + "...";
			});
			
			vm.Bind.CommandAvailability( this , x =>
			{
				itemManual .Enabled = x.Get( CmdName.OpenManual );
				itemAbout  .Enabled = x.Get( CmdName.About );
			});

			// Only the manual item gets a shortcut label; About has none.
			vm.Bind.Shortcut( this , x =>
			{
				itemManual.ShortcutKeyDisplayString = x.Get( CmdName.OpenManual );
			});

			DropDownItems.Add( itemManual );
			DropDownItems.Add( itemAbout );
		}
	}
}
