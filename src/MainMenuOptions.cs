/*
 * Builds the Window drop-down, whose header caption comes from HeaderMenu_Window, holding two
 * settings dialogs and a preview toggle. Clicks forward to the view model, binder callbacks
 * refresh captions and enabled state, and a settings callback drives the preview check mark.
 */
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainMenuOptions: ToolStripMenuItem
	{
		private ToolStripMenuItem itemEditorSettings = new ToolStripMenuItem();
		private ToolStripMenuItem itemLayoutSettings = new ToolStripMenuItem();
		private ToolStripMenuItem itemPreview        = new ToolStripMenuItem();

		
		public MainMenuOptions( MainMenuOptionsViewModel vm )
		{
			itemEditorSettings.Click += ( x , y ) => vm.ShowSubWindowEditorSettings();
			itemLayoutSettings.Click += ( x , y ) => vm.ShowSubWindowLayoutSettings();
			// Toggling goes through the view model. The item does not flip its own check mark,
			// since ToolStripMenuItem's CheckOnClick is off by default.
			itemPreview       .Click += ( x , y ) => vm.TogglePreviewVisible();

			vm.Bind.Language( this , x=>
			{
				Text = Resources.Text.HeaderMenu_Window;
				itemEditorSettings.Text = Resources.Text.Cmd_EditorSettings + "...";
				itemLayoutSettings.Text = Resources.Text.Cmd_LayoutSettings + "...";
				itemPreview       .Text = Resources.Text.Cmd_TogglePreviewVisible;
			});
			vm.Bind.CommandAvailability( this , x =>
			{
				itemEditorSettings.Enabled = x.Get( CmdName.EditorSettings );
				itemLayoutSettings.Enabled = x.Get( CmdName.LayoutSettings );
				itemPreview      .Enabled  = x.Get( CmdName.PreviewVisible );
			});
			// The check mark mirrors the settings' PreviewVisible value, so it changes only when
			// this callback runs with the new setting.
			vm.Bind.Settings( this , x=>itemPreview.Checked=x.PreviewVisible );
			
			DropDownItems.Add( itemEditorSettings );
			DropDownItems.Add( itemLayoutSettings );
			DropDownItems.Add( new ToolStripSeparator() );
			DropDownItems.Add( itemPreview );
		}
	}
}
