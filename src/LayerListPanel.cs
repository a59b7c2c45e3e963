/*
 * Main layer-list panel that stacks the header, a horizontal border, the button menu and the list
 * view from top to bottom. The vertical group stretches the list to fill the height the other
 * parts leave, recalculated on each size change. A highlight agent adds its own controls and takes
 * its style from the theme.
 */
namespace SpriteEditor;

using System;
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

class LayerListPanel : AdvancedPanel, IMainPanel, IDefocusablePanel
{
	public PanelHighlightAgent Highlight { get; }
	public DefocusAgent DefocusAgent { get; } = new(false);



	/// <summary>
	/// Both events start with empty handlers, so they can be raised without a null check.
	/// </summary>
	public event Action<int> EvSoloViewStartOperated = x => { };
	public event Action EvSoloViewEndOperated = () => { };



	LayerListHeader header;
	LayerListMenu menu;
	LayerListListView list;
	AdvancedBorder border;

	ControlGroupAlignVertical group;



	public LayerListPanel(LayerListViewModel vm, UiStateService uiState)
	{
		DoubleBuffered = true;


		header = new(vm.HeaderViewModel, uiState);

		border = new(Orientation.Horizontal);
		border.Margin = DpiPadding(0, 2, 0, 2);

		menu = new(vm.MenuViewModel);
		menu.Margin = DpiPadding(0, 0, 0, 2);

		list = new(vm.ListViewModel, uiState);


		group = new([header, border, menu, list]);
		group.SetStretchComponent(list);


		Highlight = new(this);


		Controls.AddRange(group.Controls);
		Controls.Add(DefocusAgent);
		Controls.AddRange(Highlight.Controls);



		vm.Bind.Theme.LayerList(this, x =>
		{
			border.Style = x.Components.Window.Border;

			Highlight.Style = x.Components.PanelHighLight;
		});


		// Lays out once at the initial size; later changes go through OnSizeChanged.
		setLayout();
	}



	private void setLayout()
	{
		group.UpdateLayout(new(0, 0, Width, Height));
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		setLayout();
	}
}
