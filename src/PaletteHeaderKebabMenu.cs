/*
 * Builds the context menu behind the palette header's kebab button. It holds a "select color"
 * submenu with up, left, down and right items, plus editor-settings and layout-settings items.
 * Each item forwards its click to the matching view-model method. Bindings keep the menu's
 * renderer style, enabled states, text and shortcut labels in step with theme, command
 * availability, language and shortcut settings.
 */
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class PaletteHeaderKebabMenu : ContextMenuStrip
    {
        private PaletteHeaderViewModel vm;
        private ToolStripMenuItem itemSelectColorActions = new ToolStripMenuItem();
        private ToolStripMenuItem itemSelectColorUp = new ToolStripMenuItem();
        private ToolStripMenuItem itemSelectColorLeft = new ToolStripMenuItem();
        private ToolStripMenuItem itemSelectColorDown = new ToolStripMenuItem();
        private ToolStripMenuItem itemSelectColorRight = new ToolStripMenuItem();
        private ToolStripMenuItem itemEditorSettings = new ToolStripMenuItem();
        private ToolStripMenuItem itemLayoutSettings = new ToolStripMenuItem();

        public PaletteHeaderKebabMenu(PaletteHeaderViewModel vm)
        {
            this.vm = vm;

            // The renderer is kept in a local variable so the theme binding below can restyle the
            // same instance.
            var renderer = new MenuRenderer();
            this.Renderer = renderer;

            // The lambdas capture the constructor's vm parameter, the same object that is stored
            // in the field.
            itemSelectColorUp.Click += (x, y) => vm.SelectColorUp();
            itemSelectColorLeft.Click += (x, y) => vm.SelectColorLeft();
            itemSelectColorDown.Click += (x, y) => vm.SelectColorDown();
            itemSelectColorRight.Click += (x, y) => vm.SelectColorRight();
            itemEditorSettings.Click += (x, y) => vm.ShowEditorSettings();
            itemLayoutSettings.Click += (x, y) => vm.ShowLayoutSettings();

            vm.Bind.Theme.Palette(this, x =>
            {
                renderer.Style = x.Components.MenuBar;
            });
            // Each item is enabled from the availability of its own command name; the submenu
            // parent itself is never disabled.
            vm.Bind.CommandAvailability(this, x =>
            {
                itemEditorSettings.Enabled = x.Get(CmdName.EditorSettings);
                itemLayoutSettings.Enabled = x.Get(CmdName.LayoutSettings);
                itemSelectColorUp.Enabled = x.Get(CmdName.PaletteSelectUp);
                itemSelectColorLeft.Enabled = x.Get(CmdName.PaletteSelectLeft);
                itemSelectColorDown.Enabled = x.Get(CmdName.PaletteSelectDown);
                itemSelectColorRight.Enabled = x.Get(CmdName.PaletteSelectRight);
            });
            vm.Bind.Language(this, x =>
            {
                // The trailing "..." marks items that open a settings dialog rather than acting at
                // once.
                itemEditorSettings.Text = Resources.Text.Cmd_EditorSettings_InPanel + "...";
                itemLayoutSettings.Text = Resources.Text.Cmd_LayoutSettings + "...";
                itemSelectColorActions.Text = Resources.Text.CmdCategory_PaletteSelect;
                itemSelectColorUp.Text = Resources.Text.Cmd_PaletteSelectUp;
                itemSelectColorLeft.Text = Resources.Text.Cmd_PaletteSelectLeft;
                itemSelectColorDown.Text = Resources.Text.Cmd_PaletteSelectDown;
                itemSelectColorRight.Text = Resources.Text.Cmd_PaletteSelectRight;
            });
            // Only the four select-color items show shortcut text; the settings items get none.
            vm.Bind.Shortcut(this, x =>
            {
                this.itemSelectColorUp.ShortcutKeyDisplayString = x.Get(CmdName.PaletteSelectUp);
                this.itemSelectColorLeft.ShortcutKeyDisplayString = x.Get(CmdName.PaletteSelectLeft);
                this.itemSelectColorDown.ShortcutKeyDisplayString = x.Get(CmdName.PaletteSelectDown);
                this.itemSelectColorRight.ShortcutKeyDisplayString = x.Get(CmdName.PaletteSelectRight);
            });

            // The top level holds the submenu, a separator, then the two settings items.
            this.Items.Add(this.itemSelectColorActions);
            this.Items.Add(new ToolStripSeparator());
            this.Items.Add(this.itemEditorSettings);
            this.Items.Add(this.itemLayoutSettings);

            // The direction items are nested under the select-color parent in up, left, down,
            // right order.
            this.itemSelectColorActions.DropDownItems.Add(this.itemSelectColorUp);
            this.itemSelectColorActions.DropDownItems.Add(this.itemSelectColorLeft);
            this.itemSelectColorActions.DropDownItems.Add(this.itemSelectColorDown);
            this.itemSelectColorActions.DropDownItems.Add(this.itemSelectColorRight);
        }
    }
}
