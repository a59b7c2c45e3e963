/*
 * Context menu shown when no marquee selection is active, offering only select all and paste.
 * Bindings to the view model keep its renderer style, text, enabled states and shortcut labels
 * current. Dispose releases those bindings.
 */
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor {
    internal class CanvasEditGroupWorkspaceDisabledMarqueeMenu : ContextMenuStrip {
        private CanvasEditGroupWorkspaceViewModel vm;
        private MenuRenderer renderer;
        private ToolStripMenuItem itemSelectAll = new ToolStripMenuItem();
        private ToolStripMenuItem itemPaste = new ToolStripMenuItem();

        public CanvasEditGroupWorkspaceDisabledMarqueeMenu(CanvasEditGroupWorkspaceViewModel vm) {
            this.vm = vm;
            renderer = new MenuRenderer();

            itemSelectAll.Click += (x, y) => { vm.MarqueeSelectAll(); };
            itemPaste.Click += (x, y) => { vm.MarqueeMenuPaste(); };

            vm.Bind.Theme.CanvasEdit(this, x => {
                renderer.Style = x.Components.MenuBar;
            });
            vm.Bind.Language(this, x => {
                itemSelectAll.Text = Resources.Text.Cmd_SelectAllMarquee;
                itemPaste.Text = Resources.Text.Cmd_Paste;
            });
            // Each binding runs again whenever its source changes, so items are enabled or
            // disabled while the menu is open.
            vm.Bind.CommandAvailability(this, x => {
                itemSelectAll.Enabled = x.Get(CmdName.MarqueeSelectAll);
                itemPaste.Enabled = x.Get(CmdName.PasteMarquee);
            });
            vm.Bind.Shortcut(this, x => {
                itemSelectAll.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeSelectAll);
                // The Paste item is enabled by the PasteMarquee command but shows the Paste
                // command's shortcut.
                itemPaste.ShortcutKeyDisplayString = x.Get(CmdName.Paste);
            });
            Items.Add(itemSelectAll);
            Items.Add(new ToolStripSeparator());
            Items.Add(itemPaste);

            Renderer = renderer;
        }

        protected override void Dispose(bool disposing) {
            // Releases every binding registered with this menu as owner.
            vm.Bind.Release(this);
            base.Dispose(disposing);
        }
    }
}
