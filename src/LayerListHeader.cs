/*
 * Builds the strip above the layer list that shows and edits the current layer's blend mode,
 * opacity, transparency lock and clipping. The constructor wires each control to the view model in
 * both directions: user edits call view-model setters, and value bindings push view-model values
 * back into the controls. While a binding writes a control, isSuspendingUiEvent is raised so the
 * control's change handler returns early instead of echoing the value back. Layout is recomputed
 * from the current width on every size change.
 */
namespace SpriteEditor;

using System;
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

class LayerListHeader : AdvancedPanel, IDefocusablePanel
{
	public DefocusAgent DefocusAgent { get; } = new(false);



	private LayerListHeaderViewModel vm;

	private SqStylePlainBox style = new();

	private AdvancedComboBox cBlendMode;
	private AdvancedHandleNumericUpDown cAlpha;
	private AdvancedButton btLockTransparent;
	private AdvancedButton btClipping;

	private AdvancedToolTip toolTip;



	public LayerListHeader(LayerListHeaderViewModel vm, UiStateService uiState)
	{
		this.vm = vm;


		cBlendMode = new(false);
		cBlendMode.EvSelectedIndexChanged += onBlendModeSelectedIndexChanged;

		cAlpha = new AdvancedHandleNumericUpDown();
		// Opacity is shown as a whole percentage from 0 to 100, while the view model holds a
		// fraction; the two are converted in both directions below.
		cAlpha.MinValue = 0;
		cAlpha.MaxValue = 100;
		cAlpha.Increment = 1;
		cAlpha.TabStop = false;
		cAlpha.EvValueChanged += onAlphaValueChanged;
		// Mouse down on the alpha box's side handle marks a drag start in the shared UI state, and
		// mouse up marks its end.
		cAlpha.SideHandle.MouseDown += (x, y) => uiState.DragStart();
		cAlpha.SideHandle.MouseUp += (x, y) => uiState.DragEnd();

		btLockTransparent = new(false);
		btLockTransparent.EvClicked += vm.SwitchLayerPaperIsTransparentLocked;

		btClipping = new(false);
		btClipping.EvClicked += vm.SwitchLayerClipping;


		Controls.Add(cBlendMode);
		Controls.Add(cAlpha);
		Controls.Add(btLockTransparent);
		Controls.Add(btClipping);
		Controls.Add(DefocusAgent);


		toolTip = new(Font);



		vm.Bind.Language(this, x =>
		{
			toolTip.SetToolTip(btLockTransparent, Resources.Text.Cmd_LayerLockTransparent);
			toolTip.SetToolTip(btClipping, Resources.Text.Cmd_LayerClipping);

			// Items are rebuilt on every language change, and their order must match the BlendMode
			// values because the selected index is cast to and from BlendMode.
			cBlendMode.Items.Clear();
			cBlendMode.Items.Add(Resources.Text.BlendMode_Normal);
			cBlendMode.Items.Add(Resources.Text.BlendMode_Multiply);
		});

		vm.Bind.Theme.LayerList(this, x =>
		{
			// The window style is kept in the style field as well as used for the background
			// colour.
			BackColor = (style = x.Components.Window).Back.ToColor();

			cBlendMode.Style = x.Components.ComboBox;
			cAlpha.Style = x.Components.InputBox;
			btLockTransparent.Style = x.Components.ImageButton;
			btLockTransparent.Image = x.Icons.LockTransparent;
			btClipping.Style = x.Components.ImageButton;
			btClipping.Image = x.Icons.Clipping;
		});

		vm.Bind.CommandAvailability(this, x =>
		{
			btLockTransparent.Enabled = x.Get(Domain.Command.CmdName.LayerLockTransparent);
			btClipping.Enabled = x.Get(Domain.Command.CmdName.LayerClipping);
		});



		vm.AlphaEnabled.Bind(x => cAlpha.Enabled = x);

		vm.AlphaValue.Bind(x =>
		{
			isSuspendingUiEvent = true;
			// Example: an alpha of 0.25 shows as 25; the flag keeps onAlphaValueChanged from
			// sending it straight back.
			cAlpha.Value = (decimal)(x * 100);
			isSuspendingUiEvent = false;
		});

		vm.BlendModeEnabled.Bind(x => cBlendMode.Enabled = x);

		vm.BlendModeValue.Bind(x =>
		{
			isSuspendingUiEvent = true;
			cBlendMode.SelectedIndex = (int)x;
			isSuspendingUiEvent = false;
		});

		vm.IsTransparentLocked.Bind(x =>
		{
			isSuspendingUiEvent = true;
			btLockTransparent.Selected = x;
			isSuspendingUiEvent = false;
		});

		vm.IsClipping.Bind(x =>
		{
			isSuspendingUiEvent = true;
			btClipping.Selected = x;
			isSuspendingUiEvent = false;
		});



		Height = DpiRound(50);
	}



	private void setLayout()
	{
		cAlpha.Size = DpiSize(72, 24);
		// The combo box takes whatever width the alpha box and an 8-unit gap leave, e.g. a
		// 200-wide panel with a 72-wide alpha box leaves 200 - 72 - 8 = 120 when no DPI scaling
		// applies.
		cBlendMode.Size = new(Width - cAlpha.Width - DpiRound(8), DpiRound(24));
		btLockTransparent.Size = DpiSize(24, 24);
		btClipping.Size = DpiSize(24, 24);

		cBlendMode.Location = new(0, 0);
		cAlpha.Location = new(Width - cAlpha.Width, 0);
		// The buttons form a second row below the 24-high first row with a 2-unit gap, which the
		// constructor's height of 50 is sized to hold.
		btLockTransparent.Location = new(0, DpiRound((26)));
		btClipping.Location = new(btLockTransparent.Right, DpiRound(26));
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		setLayout();
	}



	/// <summary>
	/// Raised only while a binding writes a control, so the change handlers can tell bound updates
	/// from user edits.
	/// </summary>
	private bool isSuspendingUiEvent = false;



	private void onBlendModeSelectedIndexChanged()
	{
		if (isSuspendingUiEvent) return;
		vm.SetBlendMode((BlendMode)cBlendMode.SelectedIndex);
	}

	private void onAlphaValueChanged()
	{
		if (isSuspendingUiEvent) return;
		// Divides by 100 to turn the percentage back into a fraction, e.g. 75 becomes 0.75.
		vm.SetAlpha((float)cAlpha.Value / 100f);
	}
}
