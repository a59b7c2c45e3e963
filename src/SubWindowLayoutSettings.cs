/*
 * Runs a fixed-size dialog listing the panel types the view model reports as shown. For the
 * selected panel, the user can move it with arrow buttons or toggle whether it floats, and can
 * also restore the default layout. Every action goes to the view model first, then updateContents
 * re-reads its state to place the arrow buttons and refresh their enabled and checked states. Menu
 * items are created with empty text and named in the language callback by index into
 * listedPanelTypes, so the menu and that array must stay parallel. OnShown calls Init with the
 * starting panel, and OnClosing passes the window position to End.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.Resources;

namespace SpriteEditor {

	/// <summary>
	/// パネルレイアウト設定サブウィンドウ.
	/// </summary>
	class SubWindowLayoutSettings: AdvancedForm {

		private SubWindowLayoutSettingsViewModel vm;
		private EditorPanelType startPanel;
		private SimpleListView menu;
		private AdvancedButton btLeft;
		private AdvancedButton btRight;
		private AdvancedButton btUp;
		private AdvancedButton btDown;
		private AdvancedButton btRestore;
		private AdvancedCheckBox chkFloat;
		private ControlGroupFooter1Button groupFooter;
		private ControlGroupAlignVertical group;
		private DefocusAgent defocusAgent;
		/// <summary>
		/// Fetched once in the constructor; menu item i always stands for listedPanelTypes[i],
		/// which getSelectedPanelType and the language callback rely on.
		/// </summary>
		private EditorPanelType[] listedPanelTypes;


		public SubWindowLayoutSettings (SubWindowLayoutSettingsViewModel vm, EditorPanelType startPanel) {
			this.vm = vm;
			this.startPanel = startPanel;

			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ShowInTaskbar = false;
			this.Icon = WindowsGUI.Resources.GetIcon();

			this.listedPanelTypes = this.vm.GetShownPanelTypes();
			// IndexOf gives -1 when the starting panel is not among the listed ones; the Select
			// call below then falls back to the first item.
			int index = Array.IndexOf(this.listedPanelTypes, this.startPanel);

			this.menu = new SimpleListView();
			for (int i = 0; i < this.listedPanelTypes.Length; i++) {
				this.menu.Items.Add(new SimpleListViewItem("", this.DpiScale, this.Font));
			}
			this.menu.Select(index != -1 ? index : 0, true);
			// Subscribed after the initial Select, so that selection does not reach
			// onMenuSelectedIndexChanged through this subscription.
			this.menu.EvSelectedIndexChanged += this.onMenuSelectedIndexChanged;

			this.groupFooter = new ControlGroupFooter1Button(buttonRight: true);
			this.groupFooter.Button.EvClicked += this.onCloseClicked;

			this.group = new ControlGroupAlignVertical(new IGroupableComponent[] { this.menu, this.groupFooter });
			this.group.Padding = this.DpiPadding(8);
			this.group.Gap = this.DpiRound(8);
			this.group.SetFreeSize(this.menu);

			this.btLeft = new AdvancedButton(false);
			this.btLeft.Text = "◀";
			this.btLeft.EvClicked += this.onLeftClicked;

			this.btUp = new AdvancedButton(false);
			this.btUp.Text = "▲";
			this.btUp.EvClicked += this.onUpClicked;

			this.btDown = new AdvancedButton(false);
			this.btDown.Text = "▼";
			this.btDown.EvClicked += this.onDownClicked;

			this.btRight = new AdvancedButton(false);
			this.btRight.Text = "▶";
			this.btRight.EvClicked += this.onRightClicked;

			this.chkFloat = new AdvancedCheckBox(true);
			this.chkFloat.AutoSize = true;
			this.chkFloat.EvCheckedChanged += this.onFloatCheckedChanged;

			this.btRestore = new AdvancedButton(true);
			this.btRestore.Size = this.DpiSize(112, 24);
			this.btRestore.EvClicked += this.onRestoreClicked;

			this.defocusAgent = new DefocusAgent(true);
			this.defocusAgent.Ignore(this.btLeft);
			this.defocusAgent.Ignore(this.btUp);
			this.defocusAgent.Ignore(this.btDown);
			this.defocusAgent.Ignore(this.btRight);

			// The arrow buttons, checkbox and restore button are added outside the group, so their
			// positions come only from setLayout and updateContents.
			this.Controls.Add(this.menu);
			this.Controls.Add(this.btLeft);
			this.Controls.Add(this.btUp);
			this.Controls.Add(this.btDown);
			this.Controls.Add(this.btRight);
			this.Controls.Add(this.chkFloat);
			this.Controls.Add(this.btRestore);
			this.Controls.AddRange(this.groupFooter.Controls);
			this.Controls.Add(this.defocusAgent);

			this.vm.Bind.Theme.Common(this, x => {
				this.menu.Style = x.Components.ListView;
				this.groupFooter.Button.Style = x.Components.TextButton;
				this.btLeft.Style = x.Components.TextButton;
				this.btRight.Style = x.Components.TextButton;
				this.btUp.Style = x.Components.TextButton;
				this.btDown.Style = x.Components.TextButton;
				this.chkFloat.Style = x.Components.CheckBox;
				this.btRestore.Style = x.Components.TextButton;

				this.BackColor = x.Components.Window.Back.ToColor();
				this.groupFooter.Border.ForeColor = x.Components.Window.Border.ToColor();
			});

			this.vm.Bind.Language(this, x => {
				for (int i = 0; i < this.listedPanelTypes.Length; i++) {
					// Re-run on every language change, so the item names follow the current
					// language.
					this.menu.Items[i].StateText.Text = this.getPanelName(this.listedPanelTypes[i]);
				}
				this.chkFloat.Text = Resources.Text.SubWinLayoutSettings_Float;
				this.btRestore.Text = Resources.Text.SubWinLayoutSettings_RestoreDefault;
				this.groupFooter.Button.Text = Resources.Text.General_Close;
			});

			this.ClientSize = this.DpiSize(392, 281);
			this.setLayout();
		}

		private void setLayout () {
			this.menu.Size = this.DpiSize(144, 224);
			this.group.UpdateLayout(new Rectangle(Point.Empty, this.ClientSize));
			// Pins the restore button to the bottom-left corner; unscaled, its top is at 281 - 8 -
			// 24 = 249.
			this.btRestore.Location = new Point(this.DpiRound(8), this.ClientSize.Height - this.DpiRound(8) - this.btRestore.Height);

			// Placing the arrows here means they already match the initial selection when the
			// window first appears.
			this.updateContents();
		}

		private void updateContents () {
			var type = this.getSelectedPanelType();

			// Coordinates are unscaled and pass through the Dpi helpers. Both arrangements span
			// 192 units, from 176 to 368: either two 95-wide buttons with a 2-unit gap, or 46 + 2
			// + 96 + 2 + 46.
			const int x = 176, y = 8;
			// CanvasEdit and ToolMenu only get left and right buttons, each half the width; up and
			// down are hidden for them.
			if (type == EditorPanelType.CanvasEdit || type == EditorPanelType.ToolMenu) {
				this.btLeft.Bounds = this.DpiRect(x, y, 95, 96);
				this.btRight.Bounds = this.DpiRect(x + 97, y, 95, 96);
				this.btUp.Visible = false;
				this.btDown.Visible = false;
			} else {
				this.btLeft.Bounds = this.DpiRect(x, y, 46, 96);
				// Up and down split the 96-unit height into 47 + 2 + 47, so down starts at y + 49.
				this.btUp.Bounds = this.DpiRect(x + 48, y, 96, 47);
				this.btDown.Bounds = this.DpiRect(x + 48, y + 49, 96, 47);
				this.btRight.Bounds = this.DpiRect(x + 146, y, 46, 96);
				this.btUp.Visible = true;
				this.btDown.Visible = true;
			}

			// CanvasEdit can never be marked floating, so its checkbox is forced off and disabled.
			if (type == EditorPanelType.CanvasEdit) {
				this.chkFloat.Enabled = false;
				this.chkFloat.Checked = false;
			} else {
				this.chkFloat.Enabled = true;
				this.chkFloat.Checked = this.vm.IsFloating(type);
			}
			// Each direction is re-queried on every refresh, because a move or a float change can
			// alter which moves are allowed.
			this.btLeft.Enabled = this.vm.CanMove(type, Directions.Left);
			this.btRight.Enabled = this.vm.CanMove(type, Directions.Right);
			this.btUp.Enabled = this.vm.CanMove(type, Directions.Top);
			this.btDown.Enabled = this.vm.CanMove(type, Directions.Bottom);

			// The checkbox sits at y + 112 = 120, which is 16 units below the 96-tall button block
			// ending at 104.
			this.chkFloat.Location = this.DpiPoint(x, y + 112);
		}

		private EditorPanelType getSelectedPanelType () {
			// Depends on the menu and listedPanelTypes sharing indices.
			return this.listedPanelTypes[this.menu.SelectedIndex];
		}

		private string getPanelName (EditorPanelType type) {
			switch (type) {
			case EditorPanelType.CanvasEdit: return Resources.Text.Panel_CanvasEdit;
			case EditorPanelType.ColorPicker: return Resources.Text.Panel_ColorPicker;
			case EditorPanelType.Palette: return Resources.Text.Panel_Palette;
			case EditorPanelType.ToolMenu: return Resources.Text.Panel_ToolMenu;
			case EditorPanelType.ToolOption: return Resources.Text.Panel_ToolOption;
			case EditorPanelType.LayerList: return Resources.Text.Panel_LayerList;
			case EditorPanelType.FrameAnimation: return Resources.Text.Panel_FrameAnimation;
			case EditorPanelType.SpriteAnimation: return Resources.Text.Panel_SpriteAnimation;
			case EditorPanelType.SpritePlayer: return Resources.Text.Panel_SpritePlayer;
			case EditorPanelType.Preview: return Resources.Text.Panel_Preview;
			}
			// Returned for any panel type the switch does not name.
			return "#name";
		}

		protected override void OnShown (EventArgs e) {
			base.OnShown(e);

			// Init receives the same starting panel the menu was preselected with.
			this.vm.Init(this.startPanel);
		}

		protected override void OnClosing (CancelEventArgs e) {
			base.OnClosing(e);

			this.vm.End(this.Location);
		}

		protected override void Dispose (bool disposing) {
			base.Dispose(disposing);
			this.vm.Bind.Release(this);
		}

		private void onMenuSelectedIndexChanged () {
			// The chosen panel is highlighted, then the controls are refreshed for it.
			this.vm.HighlightPanel(this.getSelectedPanelType());
			this.updateContents();
		}

		private void onLeftClicked () {
			// The move is made first, so the refresh reflects the panel's new position.
			this.vm.MovePanel(this.getSelectedPanelType(), Directions.Left);
			this.updateContents();
		}

		private void onRightClicked () {
			this.vm.MovePanel(this.getSelectedPanelType(), Directions.Right);
			this.updateContents();
		}

		private void onUpClicked () {
			this.vm.MovePanel(this.getSelectedPanelType(), Directions.Top);
			this.updateContents();
		}

		private void onDownClicked () {
			this.vm.MovePanel(this.getSelectedPanelType(), Directions.Bottom);
			this.updateContents();
		}

		private void onFloatCheckedChanged () {
			// The floating state is sent for the selected panel, then the controls are refreshed
			// to match it.
			this.vm.SetPanelFloating(this.getSelectedPanelType(), this.chkFloat.Checked);
			this.updateContents();
		}
		
		private void onRestoreClicked () {
			// After restoring, the selected panel's buttons and checkbox are rebuilt from the
			// restored state.
			this.vm.RestoreDefaultSettings();
			this.updateContents();
		}

		private void onCloseClicked () {
			this.Close();
		}
	}
}
