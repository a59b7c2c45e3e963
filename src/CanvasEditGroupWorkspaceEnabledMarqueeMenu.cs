/*
 * Context menu shown while a marquee selection exists, offering selection commands and then, after
 * a separator, copy, cut, paste and erase. Each item's click calls one view-model method. Bindings
 * keep the renderer style, item text, enabled states and shortcut labels current. Dispose releases
 * those bindings.
 */
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor {
    internal class CanvasEditGroupWorkspaceEnabledMarqueeMenu : ContextMenuStrip {
        private CanvasEditGroupWorkspaceViewModel vm;
        private MenuRenderer renderer;
        private ToolStripMenuItem itemUnselect = new ToolStripMenuItem();
        private ToolStripMenuItem itemSelectAll = new ToolStripMenuItem();
        private ToolStripMenuItem itemFreeCut = new ToolStripMenuItem();
        private ToolStripMenuItem itemCopy = new ToolStripMenuItem();
        private ToolStripMenuItem itemCut = new ToolStripMenuItem();
        private ToolStripMenuItem itemPaste = new ToolStripMenuItem();
        private ToolStripMenuItem itemDelete = new ToolStripMenuItem();

        public CanvasEditGroupWorkspaceEnabledMarqueeMenu(CanvasEditGroupWorkspaceViewModel vm) {
            this.vm = vm;
            renderer = new MenuRenderer();

            itemUnselect.Click += (x, y) => { vm.MarqueeUnselect(); };
            itemSelectAll.Click += (x, y) => { vm.MarqueeSelectAll(); };
            itemFreeCut.Click += (x, y) => { vm.MarqueeFreeCut(); };
            itemCopy.Click += (x, y) => { vm.MarqueeMenuCopy(); };
            itemCut.Click += (x, y) => { vm.MarqueeCut(); };
            itemPaste.Click += (x, y) => { vm.MarqueeMenuPaste(); };
            itemDelete.Click += (x, y) => { vm.MarqueeDelete(); };

            vm.Bind.Theme.CanvasEdit(this, x => {
                renderer.Style = x.Components.MenuBar;
            });
            vm.Bind.Language(this, x => {
                itemUnselect.Text = Resources.Text.Cmd_UnselectMarquee;
                itemSelectAll.Text = Resources.Text.Cmd_SelectAllMarquee;
                itemFreeCut.Text = Resources.Text.Cmd_FreeCutMarquee;
                itemCopy.Text = Resources.Text.Cmd_Copy;
                itemCut.Text = Resources.Text.Cmd_Cut;
                // Paste uses the paste-as-new-sprite label in this menu.
                itemPaste.Text = Resources.Text.Cmd_PasteAsNewSprite;
                itemDelete.Text = Resources.Text.Cmd_Erase;
            });
            // The enabled state is refreshed whenever command availability changes.
            vm.Bind.CommandAvailability(this, x => {
                itemUnselect.Enabled = x.Get(CmdName.UnselectMarquee);
                itemSelectAll.Enabled = x.Get(CmdName.MarqueeSelectAll);
                itemFreeCut.Enabled = x.Get(CmdName.MarqueeFreeCut);
                itemCopy.Enabled = x.Get(CmdName.CopyMarquee);
                itemCut.Enabled = x.Get(CmdName.Cut);
                itemPaste.Enabled = x.Get(CmdName.PasteMarquee);
                itemDelete.Enabled = x.Get(CmdName.Erase);
            });
            // Copy, Paste and Delete take their shortcut labels from the Copy, Paste and Delete
            // commands. Their enabled states come from CopyMarquee, PasteMarquee and Erase.
            vm.Bind.Shortcut(this, x => {
                itemUnselect.ShortcutKeyDisplayString = x.Get(CmdName.UnselectMarquee);
                itemSelectAll.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeSelectAll);
                itemFreeCut.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeFreeCut);
                itemCopy.ShortcutKeyDisplayString = x.Get(CmdName.Copy);
                itemCut.ShortcutKeyDisplayString = x.Get(CmdName.Cut);
                itemPaste.ShortcutKeyDisplayString = x.Get(CmdName.Paste);
                itemDelete.ShortcutKeyDisplayString = x.Get(CmdName.Delete);
            });
            Items.Add(itemUnselect);
            Items.Add(itemSelectAll);
            Items.Add(itemFreeCut);
            // The separator divides the selection commands from the edit commands.
            Items.Add(new ToolStripSeparator());
            Items.Add(itemCopy);
            Items.Add(itemCut);
            Items.Add(itemPaste);
            Items.Add(itemDelete);

            // The custom renderer takes its style from the theme binding above.
            Renderer = renderer;
        }

        protected override void Dispose(bool disposing) {
            // Releases every binding registered with this menu as owner.
            vm.Bind.Release(this);
            base.Dispose(disposing);
        }
    }
}
