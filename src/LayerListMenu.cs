/*
 * Row of image buttons for new layer, new folder, delete and merge down, with each click calling
 * the view model directly. A horizontal alignment group places the buttons in one 24-high row on
 * every resize, with a vertical border separating merge down from the rest. Tooltips, enabled
 * state, icons and colours follow the language, command-availability and theme bindings.
 */
namespace SpriteEditor;

using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.ViewModel;

class LayerListMenu : AdvancedPanel, IDefocusablePanel
{
	public DefocusAgent DefocusAgent { get; } = new(false);



	AdvancedButton
		btNewLayer = new(false),
		btNewFolder = new(false),
		btDeleteLayers = new(false),
		btMergeDown = new(false);

	/// <summary>
	/// Divider between the delete and merge-down buttons; its left and right margins space it from
	/// both neighbours.
	/// </summary>
	AdvancedBorder border = new(Orientation.Vertical);

	ControlGroupAlignHorizontal group;

	AdvancedToolTip toolTip;



	public LayerListMenu(LayerListMenuViewModel vm)
	{
		btNewLayer.Size = DpiSize(24, 24);
		btNewFolder.Size = DpiSize(24, 24);
		btDeleteLayers.Size = DpiSize(24, 24);
		btMergeDown.Size = DpiSize(24, 24);

		border.Margin = DpiPadding(4, 0, 4, 0);


		// The order in this list is the left-to-right order on screen.
		group = new ControlGroupAlignHorizontal(
			[btNewLayer, btNewFolder, btDeleteLayers, border, btMergeDown]);

		btNewLayer.EvClicked += vm.CreateNewLayer;
		btNewFolder.EvClicked += vm.CreateNewFolder;
		btDeleteLayers.EvClicked += vm.DeleteLayers;
		btMergeDown.EvClicked += vm.MergeDown;


		// The group's controls, the border included, become children of this panel; the group
		// itself only positions them.
		Controls.AddRange(group.Controls);
		Controls.Add(DefocusAgent);


		toolTip = new(Font);

		vm.Bind.Language(this, x =>
		{
			toolTip.SetToolTip(btNewLayer, Resources.Text.Cmd_NewLayer);
			toolTip.SetToolTip(btNewFolder, Resources.Text.Cmd_NewFolder);
			toolTip.SetToolTip(btDeleteLayers, Resources.Text.Cmd_DeleteLayers);
			toolTip.SetToolTip(btMergeDown, Resources.Text.Cmd_LayerMergeDown);
		});


		vm.Bind.CommandAvailability(this, x =>
		{
			btNewLayer.Enabled = x.Get(Domain.Command.CmdName.NewLayer);
			btNewFolder.Enabled = x.Get(Domain.Command.CmdName.NewFolder);
			btDeleteLayers.Enabled = x.Get(Domain.Command.CmdName.DeleteLayers);
			btMergeDown.Enabled = x.Get(Domain.Command.CmdName.LayerMergeDown);
		});

		vm.Bind.Theme.LayerList(this, x =>
		{
			BackColor = x.Components.Window.Back.ToColor();
			border.ForeColor = x.Components.Window.Border.ToColor();

			btNewLayer.Style = x.Components.ImageButton;
			btNewFolder.Style = x.Components.ImageButton;
			btDeleteLayers.Style = x.Components.ImageButton;
			btMergeDown.Style = x.Components.ImageButton;
			btNewLayer.Image = x.Icons.NewLayer;
			btNewFolder.Image = x.Icons.NewFolder;
			btDeleteLayers.Image = x.Icons.DeleteLayers;
			btMergeDown.Image = x.Icons.MergeDown;

			toolTip.Style = x.Components.ToolTip;
		});



		// One button row high, matching the rectangle passed to the group in setLayout.
		Height = DpiRound(24);
	}



	private void setLayout()
	{
		group.UpdateLayout(new(0, 0, Width, DpiRound(24)));
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		setLayout();
	}
}
