/*
 * Builds the View header menu with two view-flip toggles and two grid toggles, separated by a
 * line. Clicks go straight to the view model, and the items do not toggle themselves. Their check
 * marks come from two bindings: canvas state supplies the flip and grid-visible flags, and
 * settings supplies grid snap. A check mark therefore changes only when the bound state reports
 * the new value.
 */
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor;

internal class MainMenuView : ToolStripMenuItem
{
    ToolStripMenuItem itemFlipH = new();
    ToolStripMenuItem itemFlipV = new();
    ToolStripMenuItem itemGridVisible = new();
    ToolStripMenuItem itemGridSnap = new();

    public MainMenuView(MainMenuViewViewModel vm)
    {
        itemFlipH.Click += (x, y) => { vm.FlipH(); };
        itemFlipV.Click += (x, y) => { vm.FlipV(); };
        itemGridVisible.Click += (x, y) => { vm.GridVisible(); };
        // The grid snap item calls GripSnap on the view model.
        itemGridSnap.Click += (x, y) => { vm.GripSnap(); };

        vm.Bind.Language(this, x =>
        {
            this.Text = Resources.Text.HeaderMenu_View;
            itemFlipH.Text = Resources.Text.Cmd_ViewFlipH;
            itemFlipV.Text = Resources.Text.Cmd_ViewFlipV;
            itemGridVisible.Text = Resources.Text.Cmd_GridVisible;
            itemGridSnap.Text = Resources.Text.Cmd_GridSnap;
        });
        vm.Bind.CommandAvailability(this, x =>
        {
            itemFlipH.Enabled = x.Get(CmdName.ViewFlipH);
            itemFlipV.Enabled = x.Get(CmdName.ViewFlipV);
            itemGridVisible.Enabled = x.Get(CmdName.GridVisible);
            itemGridSnap.Enabled = x.Get(CmdName.GridSnap);
        });
        // Grid snap is not set here; its check mark comes from the Settings binding below.
        vm.Bind.CanvasState(this, x =>
        {
            itemFlipH.Checked = x.ViewFlipH;
            itemFlipV.Checked = x.ViewFlipV;
            itemGridVisible.Checked = x.GridVisible;
        });
        vm.Bind.Settings(this, x =>
        {
            itemGridSnap.Checked = x.GridSnap;
        });
        vm.Bind.Shortcut(this, x =>
        {
            itemFlipH.ShortcutKeyDisplayString = x.Get(CmdName.ViewFlipH);
            itemFlipV.ShortcutKeyDisplayString = x.Get(CmdName.ViewFlipV);
            itemGridVisible.ShortcutKeyDisplayString = x.Get(CmdName.GridVisible);
            itemGridSnap.ShortcutKeyDisplayString = x.Get(CmdName.GridSnap);
        });

        this.DropDownItems.Add(itemFlipH);
        this.DropDownItems.Add(itemFlipV);
        this.DropDownItems.Add(new ToolStripSeparator());
        this.DropDownItems.Add(itemGridVisible);
        this.DropDownItems.Add(itemGridSnap);
    }
}
