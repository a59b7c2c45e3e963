/*
 * Lays out a row of toolbar buttons with two vertical dividers. Clicks are wired to the file, edit
 * and view view models, while enabled state, selection, styles and tooltips come from the toolbar
 * view model's bindings. The controls list sets both the order of adding to the panel and the
 * left-to-right layout. Tooltips combine a command caption with its shortcut text and are rebuilt
 * whenever the language or shortcut binding fires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using Text = SpriteEditor.Resources.Text;

namespace SpriteEditor {
	internal class MainWindowHeaderToolbar : AdvancedPanel, IDefocusable {
		public event Action? EvDefocus;

		private AdvancedToolTip toolTip;
		/// <summary>
		/// This stays null until the shortcut binding first fires, and setToolTip does nothing
		/// while it is null.
		/// </summary>
		private ShortcutStringGetter? shortcutGetter = null;

		private AdvancedButton btNew = new AdvancedButton(false);
		private AdvancedButton btOpen = new AdvancedButton(false);
		private AdvancedButton btSave = new AdvancedButton(false);
		private AdvancedButton btUndo = new AdvancedButton(false);
		private AdvancedButton btRedo = new AdvancedButton(false);
		private AdvancedButton btGridVisible = new AdvancedButton(false);
		private AdvancedButton btGridSnap = new AdvancedButton(false);
		private AdvancedBorder border0 = new AdvancedBorder(Orientation.Vertical);
		private AdvancedBorder border1 = new AdvancedBorder(Orientation.Vertical);

		/// <summary>
		/// The order of this list is the on-screen order used by setLayout.
		/// </summary>
		private List<Control> controls = new List<Control>();

		public MainWindowHeaderToolbar(MainWindowHeaderViewModel _vm) {
			// Bindings use the toolbar's own view model, while clicks go to the sibling view
			// models reached through the header view model.
			var vm = _vm.ToolbarViewModel;
			this.btNew.EvClicked += _vm.FileViewModel.New;
			this.btOpen.EvClicked += _vm.FileViewModel.Open;
			this.btSave.EvClicked += _vm.FileViewModel.Save;
			this.btUndo.EvClicked += _vm.EditViewModel.Undo;
			this.btRedo.EvClicked += _vm.EditViewModel.Redo;
			this.btGridVisible.EvClicked += _vm.ViewViewModel.GridVisible;
			this.btGridSnap.EvClicked += _vm.ViewViewModel.GripSnap;
			this.controls.Add(this.btNew);
			this.controls.Add(this.btOpen);
			this.controls.Add(this.btSave);
			this.controls.Add(this.border0);
			this.controls.Add(this.btUndo);
			this.controls.Add(this.btRedo);
			this.controls.Add(this.border1);
			this.controls.Add(this.btGridVisible);
			this.controls.Add(this.btGridSnap);
			this.Controls.AddRange(this.controls.ToArray());

			this.toolTip = new AdvancedToolTip(this.Font);

			#region Bind
			vm.Bind.Theme.Common(this, x => {
				this.toolTip.Style = x.Components.ToolTip;
				this.btNew.Style = x.Components.ImageButton;
				this.btOpen.Style = x.Components.ImageButton;
				this.btSave.Style = x.Components.ImageButton;
				this.btUndo.Style = x.Components.ImageButton;
				this.btRedo.Style = x.Components.ImageButton;
				this.btGridVisible.Style = x.Components.ImageButton;
				this.btGridSnap.Style = x.Components.ImageButton;
				this.border0.Style = x.Components.Window.Border;
				this.border1.Style = x.Components.Window.Border;

				this.btNew.Image = x.Icons.New;
				this.btOpen.Image = x.Icons.Open;
				this.btSave.Image = x.Icons.Save;
				this.btUndo.Image = x.Icons.Undo;
				this.btRedo.Image = x.Icons.Redo;
				this.btGridVisible.Image = x.Icons.GridVisible;
				this.btGridSnap.Image = x.Icons.GridSnap;
			});

			vm.Bind.Language(this, x => { this.setToolTip(); });
			vm.Bind.Shortcut(this, x => {
				this.shortcutGetter = x;
				this.setToolTip();
			});

			vm.Bind.CommandAvailability(this, x => {
				this.btNew.Enabled = x.Get(CmdName.CanvasNew);
				this.btOpen.Enabled = x.Get(CmdName.CanvasOpen);
				this.btSave.Enabled = x.Get(CmdName.CanvasSave);

				this.btUndo.Enabled = x.Get(CmdName.Undo);
				this.btRedo.Enabled = x.Get(CmdName.Redo);

				this.btGridVisible.Enabled = x.Get(CmdName.GridVisible);
				this.btGridSnap.Enabled = x.Get(CmdName.GridSnap);
			});
			// The grid-visible button reflects canvas state while grid snap reflects a setting, so
			// each is selected from a different binding.
			vm.Bind.CanvasState(this, x => {
				this.btGridVisible.Selected = x.GridVisible;
			});
			vm.Bind.Settings(this, x => {
				this.btGridSnap.Selected = x.GridSnap;
			});
			#endregion

			this.Height = this.DpiRound(24);
			this.setLayout();
		}

		/// <summary>
		/// Places controls end to end from x 0, each advancing x by its own width. At scale 1,
		/// buttons are 24 wide and dividers 9, so positions run 0, 24, 48, a divider at 72, then
		/// 81, 105, a divider at 129, then 138 and 162, ending at 186.
		/// </summary>
		private void setLayout() {
			int x = 0;
			foreach (Control c in this.controls) {
				c.Location = new Point(x, 0);
				if (c is AdvancedButton b) {
					b.Size = this.DpiSize(24, 24);
				}
				if (c is AdvancedBorder v) {
					v.Size = new Size((8 * this.DpiScale).RoundI() + 1, (24 * this.DpiScale).RoundI());
				}
				x += c.Width;
			}
		}

		private void setToolTip() {
			// If the language binding fires before any shortcut getter is known, the tooltips stay
			// unset until the shortcut binding sets them.
			if (this.shortcutGetter == null) { return; }
			this.toolTip.SetToolTip(this.btNew, SpriteEditor.Resources.Text.Cmd_New, this.shortcutGetter.Get(CmdName.CanvasNew));
			this.toolTip.SetToolTip(this.btOpen, SpriteEditor.Resources.Text.Cmd_Open, this.shortcutGetter.Get(CmdName.CanvasOpen));
			this.toolTip.SetToolTip(this.btSave, SpriteEditor.Resources.Text.Cmd_Save, this.shortcutGetter.Get(CmdName.CanvasSave));
			this.toolTip.SetToolTip(this.btUndo, SpriteEditor.Resources.Text.Cmd_Undo, this.shortcutGetter.Get(CmdName.Undo));
			this.toolTip.SetToolTip(this.btRedo, SpriteEditor.Resources.Text.Cmd_Redo, this.shortcutGetter.Get(CmdName.Redo));
			this.toolTip.SetToolTip(this.btGridVisible, SpriteEditor.Resources.Text.Cmd_GridVisible, this.shortcutGetter.Get(CmdName.GridVisible));
			this.toolTip.SetToolTip(this.btGridSnap, SpriteEditor.Resources.Text.Cmd_GridSnap, this.shortcutGetter.Get(CmdName.GridSnap));
		}


		/// <summary>
		/// Only presses on the panel itself, outside its buttons and dividers, reach this; they
		/// raise EvDefocus after the base handling.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			this.EvDefocus?.Invoke();
		}
	}
}
