/*
 * Builds the right-click menu shown while a marquee selection is active, with items that forward
 * clicks to the workspace view model. Each leaf item calls one view-model method, while the
 * Rotate, Modify Selection and Modify Image items only hold submenus and have no click handler.
 * Labels, enabled states, shortcut text and the renderer's style are filled in by callbacks
 * registered through vm.Bind with this menu as the key, and Dispose releases them under the same
 * key. The item fields are created once and reused by every callback, so the callbacks only change
 * properties on existing items.
 */
using System.Windows.Forms;
using SpriteEditor.Domain.Command;

namespace SpriteEditor {
	class CanvasEditGroupWorkspaceEnabledMarqueeMenu : ContextMenuStrip {
		/// <summary>
		/// Receives every click and supplies the bindings; it is kept so Dispose can release them.
		/// </summary>
		private CanvasEditGroupWorkspaceViewModel vm;
		/// <summary>
		/// The theme binding and the menu share this one renderer instance, and theme changes
		/// replace only its Style.
		/// </summary>
		private MenuRenderer renderer;

		private ToolStripMenuItem itemFlipH = new ToolStripMenuItem();
		private ToolStripMenuItem itemFlipV = new ToolStripMenuItem();
		/// <summary>
		/// Parent item whose drop-down holds the three fixed-angle rotations; it has no action of
		/// its own.
		/// </summary>
		private ToolStripMenuItem itemRotate = new ToolStripMenuItem();
		private ToolStripMenuItem itemRotate90 = new ToolStripMenuItem();
		private ToolStripMenuItem itemRotate180 = new ToolStripMenuItem();
		private ToolStripMenuItem itemRotate270 = new ToolStripMenuItem();
		private ToolStripMenuItem itemTransform = new ToolStripMenuItem();
		private ToolStripMenuItem itemCut = new ToolStripMenuItem();
		private ToolStripMenuItem itemCopy = new ToolStripMenuItem();
		private ToolStripMenuItem itemPaste = new ToolStripMenuItem();
		private ToolStripMenuItem itemDelete = new ToolStripMenuItem();
		/// <summary>
		/// Submenu parent for Select All, Disable and Inverse; like itemModifyImage, the
		/// availability binding never sets its Enabled state.
		/// </summary>
		private ToolStripMenuItem itemModifySelection = new ToolStripMenuItem();
		private ToolStripMenuItem itemSelectAll = new ToolStripMenuItem();
		private ToolStripMenuItem itemDisableMarquee = new ToolStripMenuItem();
		private ToolStripMenuItem itemInverseMarquee = new ToolStripMenuItem();
		private ToolStripMenuItem itemModifyImage = new ToolStripMenuItem();
		private ToolStripMenuItem itemShiftColorIndex = new ToolStripMenuItem();

		public CanvasEditGroupWorkspaceEnabledMarqueeMenu(CanvasEditGroupWorkspaceViewModel vm) {
			this.vm = vm;
			renderer = new MenuRenderer();

			// Click handlers ignore sender and event arguments, so each forwards a bare call and
			// the view model decides what the action works on.
			itemFlipH.Click += (x, y) => {
				vm.MarqueeFlipHorizontal();
			};
			itemFlipV.Click += (x, y) => {
				vm.MarqueeFlipVertical();
			};
			itemRotate90.Click += (x, y) => {
				vm.MarqueeRotate90();
			};
			itemRotate180.Click += (x, y) => {
				vm.MarqueeRotate180();
			};
			itemRotate270.Click += (x, y) => {
				vm.MarqueeRotate270();
			};
			itemCut.Click += (x, y) => {
				vm.MarqueeMenuCut();
			};
			itemCopy.Click += (x, y) => {
				vm.MarqueeMenuCopy();
			};
			itemPaste.Click += (x, y) => {
				vm.MarqueeMenuPaste();
			};
			itemDelete.Click += (x, y) => {
				vm.MarqueeMenuDelete();
			};
			itemTransform.Click += (x, y) => {
				vm.MarqueeMenuTransform();
			};
			itemSelectAll.Click += (x, y) => {
				vm.MarqueeSelectAll();
			};
			itemDisableMarquee.Click += (x, y) => {
				vm.MarqueeDisable();
			};
			itemInverseMarquee.Click += (x, y) => {
				vm.MarqueeMenuInverseMarquee();
			};
			itemShiftColorIndex.Click += (x, y) => {
				vm.MarqueeMenuShiftColorIndex();
			};

			// The theme callback writes into the renderer created above, so it does not matter
			// whether it fires before or after Renderer is assigned at the end of the constructor.
			vm.Bind.Theme.CanvasEdit(this, x => {
				renderer.Style = x.Components.MenuBar;
			});
			// Labels are read from the resource strings each time the language binding fires, so a
			// language switch relabels the existing items in place. The transform label gets an
			// ellipsis appended after the localized text.
			vm.Bind.Language(this, x => {
				itemFlipH.Text = Resources.Text.Cmd_FlipMarqueeH;
				itemFlipV.Text = Resources.Text.Cmd_FlipMarqueeV;
				itemRotate.Text = Resources.Text.CmdCategory_Rotate;
				itemRotate90.Text = Resources.Text.Cmd_RotateMarquee90;
				itemRotate180.Text = Resources.Text.Cmd_RotateMarquee180;
				itemRotate270.Text = Resources.Text.Cmd_RotateMarquee270;
				itemTransform.Text = $"{Resources.Text.Cmd_TransformMarquee}...";
				itemCut.Text = Resources.Text.Cmd_Cut;
				itemCopy.Text = Resources.Text.Cmd_Copy;
				itemPaste.Text = Resources.Text.Cmd_Paste;
				itemDelete.Text = Resources.Text.Cmd_Delete;
				itemModifySelection.Text = Resources.Text.CmdCategory_ModifySelection;
				itemSelectAll.Text = Resources.Text.Cmd_SelectAllMarquee;
				itemDisableMarquee.Text = Resources.Text.Cmd_DisableMarquee;
				itemInverseMarquee.Text = Resources.Text.Cmd_InverseMarquee;
				itemModifyImage.Text = Resources.Text.CmdCategory_ModifyImage;
				itemShiftColorIndex.Text = Resources.Text.Cmd_ShiftColorIndex;
			});
			// Availability uses the marquee-specific command names for cut, copy, paste and
			// delete, while the shortcut binding below takes their display text from the general
			// Cut, Copy, Paste and Delete commands.
			vm.Bind.CommandAvailability(this, x => {
				itemFlipH.Enabled = x.Get(CmdName.MarqueeFlipH);
				itemFlipV.Enabled = x.Get(CmdName.MarqueeFlipV);
				itemRotate90.Enabled = x.Get(CmdName.MarqueeRotate90);
				itemRotate180.Enabled = x.Get(CmdName.MarqueeRotate180);
				itemRotate270.Enabled = x.Get(CmdName.MarqueeRotate270);
				itemTransform.Enabled = x.Get(CmdName.MarqueeTransform);
				itemCut.Enabled = x.Get(CmdName.CutMarquee);
				itemCopy.Enabled = x.Get(CmdName.CopyMarquee);
				itemPaste.Enabled = x.Get(CmdName.PasteMarquee);
				itemDelete.Enabled = x.Get(CmdName.DeleteMarquee);
				itemSelectAll.Enabled = x.Get(CmdName.MarqueeSelectAll);
				itemDisableMarquee.Enabled = x.Get(CmdName.MarqueeDisable);
				itemInverseMarquee.Enabled = x.Get(CmdName.MarqueeInverse);
				itemShiftColorIndex.Enabled = x.Get(CmdName.MarqueeShiftColor);
			});
			// ShortcutKeyDisplayString only shows a key label next to the item; it does not make
			// the item respond to that key.
			vm.Bind.Shortcut(this, x => {
				itemFlipH.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeFlipH);
				itemFlipV.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeFlipV);
				itemRotate90.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeRotate90);
				itemRotate180.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeRotate180);
				itemRotate270.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeRotate270);
				itemTransform.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeTransform);
				itemCut.ShortcutKeyDisplayString = x.Get(CmdName.Cut);
				itemCopy.ShortcutKeyDisplayString = x.Get(CmdName.Copy);
				itemPaste.ShortcutKeyDisplayString = x.Get(CmdName.Paste);
				itemDelete.ShortcutKeyDisplayString = x.Get(CmdName.Delete);
				itemSelectAll.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeSelectAll);
				itemDisableMarquee.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeDisable);
				itemInverseMarquee.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeInverse);
				itemShiftColorIndex.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeShiftColor);
			});

			// Top-level order: the two flips, the rotate submenu and transform, a separator, the
			// four clipboard actions, another separator, then the two submenus.
			this.Items.Add(itemFlipH);
			this.Items.Add(itemFlipV);
			this.Items.Add(itemRotate);
			this.Items.Add(itemTransform);
			this.Items.Add(new ToolStripSeparator());
			this.Items.Add(itemCut);
			this.Items.Add(itemCopy);
			this.Items.Add(itemPaste);
			this.Items.Add(itemDelete);
			this.Items.Add(new ToolStripSeparator());
			this.Items.Add(itemModifySelection);
			this.Items.Add(itemModifyImage);

			// The order of these adds sets the display order inside each drop-down.
			itemModifySelection.DropDownItems.Add(itemSelectAll);
			itemModifySelection.DropDownItems.Add(itemDisableMarquee);
			itemModifySelection.DropDownItems.Add(itemInverseMarquee);

			itemModifyImage.DropDownItems.Add(itemShiftColorIndex);

			itemRotate.DropDownItems.Add(itemRotate90);
			itemRotate.DropDownItems.Add(itemRotate180);
			itemRotate.DropDownItems.Add(itemRotate270);

			Renderer = renderer;
		}

		/// <summary>
		/// Releases the bindings registered above with this menu as key, then lets the base class
		/// dispose the strip and its items.
		/// </summary>
		protected override void Dispose(bool disposing) {
			vm.Bind.Release(this);
			base.Dispose(disposing);
		}
	}
}
