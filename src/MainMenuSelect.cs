/*
 * Builds the Select header menu: flip and transform items at the top, a Rotate submenu, then
 * Modify Selection and Modify Image submenus after a separator. Each leaf item forwards its click
 * to one view-model method. Three callbacks registered on vm.Bind set each leaf's caption, enabled
 * state and shortcut text, keyed by the CmdName of its marquee command. The three category items
 * (Rotate, Modify Selection, Modify Image) get only a caption; they have no click handler,
 * availability or shortcut and only open their submenus.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor;

internal class MainMenuSelect : ToolStripMenuItem
{
    ToolStripMenuItem itemFlipH = new();
    ToolStripMenuItem itemFlipV = new();
    /// <summary>
    /// Parent of the three rotate items; it is never enabled or disabled by the availability
    /// callback.
    /// </summary>
    ToolStripMenuItem itemRotate = new();
    ToolStripMenuItem itemRotate90 = new();
    ToolStripMenuItem itemRotate180 = new();
    ToolStripMenuItem itemRotate270 = new();
    ToolStripMenuItem itemTransform = new();
    /// <summary>
    /// Parent of the select-all, disable and inverse items; like the other category items it stays
    /// enabled even when all its children are disabled.
    /// </summary>
    ToolStripMenuItem itemModifySelection = new();
    ToolStripMenuItem itemSelectAll = new();
    ToolStripMenuItem itemDisableMarquee = new();
    ToolStripMenuItem itemInverseMarquee = new();
    /// <summary>
    /// Parent of the shift-color-index item only.
    /// </summary>
    ToolStripMenuItem itemModifyImage = new();
    ToolStripMenuItem itemShiftColorIndex = new();

    public MainMenuSelect(MainMenuSelectViewModel vm)
    {
        // The sender and event-args parameters are ignored; each handler just calls one view-model
        // method with no arguments.
        itemFlipH.Click += (x, y) => { vm.FlipHorizontal(); };
        itemFlipV.Click += (x, y) => { vm.FlipVertical(); };
        itemRotate90.Click += (x, y) => { vm.Rotate90(); };
        itemRotate180.Click += (x, y) => { vm.Rotate180(); };
        itemRotate270.Click += (x, y) => { vm.Rotate270(); };
        // Unlike the other items, Transform opens a sub-window through the view model instead of
        // acting on the marquee directly.
        itemTransform.Click += (x, y) => { vm.ShowSubWindowTransform(); };
        itemSelectAll.Click += (x, y) => { vm.SelectAll(); };
        itemDisableMarquee.Click += (x, y) => { vm.DisableMarquee(); };
        itemInverseMarquee.Click += (x, y) => { vm.InverseMarquee(); };
        itemShiftColorIndex.Click += (x, y) => { vm.ShiftColorIndex(); };

        vm.Bind.Language(this, x =>
        {
            this.Text = Resources.Text.HeaderMenu_Select;
            // The flip items take their captions, availability and shortcuts from the marquee
            // commands.
            itemFlipH.Text = Resources.Text.Cmd_FlipMarqueeH;
            itemFlipV.Text = Resources.Text.Cmd_FlipMarqueeV;
            itemRotate.Text = Resources.Text.CmdCategory_Rotate;
            itemRotate90.Text = Resources.Text.Cmd_RotateMarquee90;
            itemRotate180.Text = Resources.Text.Cmd_RotateMarquee180;
            itemRotate270.Text = Resources.Text.Cmd_RotateMarquee270;
            // The trailing "..." marks the one item that opens a further window.
            itemTransform.Text = Resources.Text.Cmd_TransformMarquee + "...";
            itemModifySelection.Text = Resources.Text.CmdCategory_ModifySelection;
            itemSelectAll.Text = Resources.Text.Cmd_SelectAllMarquee;
            itemDisableMarquee.Text = Resources.Text.Cmd_DisableMarquee;
            itemInverseMarquee.Text = Resources.Text.Cmd_InverseMarquee;
            itemModifyImage.Text = Resources.Text.CmdCategory_ModifyImage;
            itemShiftColorIndex.Text = Resources.Text.Cmd_ShiftColorIndex;
        });
        // The callback receives a lookup whose Get returns a bool per CmdName. Every leaf item is
        // covered here, so adding a new command item means adding a line in this callback as well
        // as in the language and shortcut callbacks.
        vm.Bind.CommandAvailability(this, x =>
        {
            itemFlipH.Enabled = x.Get(CmdName.MarqueeFlipH);
            itemFlipV.Enabled = x.Get(CmdName.MarqueeFlipV);
            itemRotate90.Enabled = x.Get(CmdName.MarqueeRotate90);
            itemRotate180.Enabled = x.Get(CmdName.MarqueeRotate180);
            itemRotate270.Enabled = x.Get(CmdName.MarqueeRotate270);
            itemTransform.Enabled = x.Get(CmdName.MarqueeTransform);
            itemSelectAll.Enabled = x.Get(CmdName.MarqueeSelectAll);
            itemDisableMarquee.Enabled = x.Get(CmdName.MarqueeDisable);
            itemInverseMarquee.Enabled = x.Get(CmdName.MarqueeInverse);
            itemShiftColorIndex.Enabled = x.Get(CmdName.MarqueeShiftColor);
        });
        // ShortcutKeyDisplayString in WinForms only shows text beside the caption; it does not
        // register the key, so these strings must match whatever handles the keys.
        vm.Bind.Shortcut(this, x =>
        {
            itemFlipH.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeFlipH);
            itemFlipV.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeFlipV);
            itemRotate90.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeRotate90);
            itemRotate180.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeRotate180);
            itemRotate270.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeRotate270);
            itemTransform.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeTransform);
            itemSelectAll.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeSelectAll);
            itemDisableMarquee.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeDisable);
            itemInverseMarquee.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeInverse);
            itemShiftColorIndex.ShortcutKeyDisplayString = x.Get(CmdName.MarqueeShiftColor);
        });

        // The add order is the on-screen order.
        this.DropDownItems.Add(itemFlipH);
        this.DropDownItems.Add(itemFlipV);
        this.DropDownItems.Add(itemRotate);
        this.DropDownItems.Add(itemTransform);
        this.DropDownItems.Add(new ToolStripSeparator());
        this.DropDownItems.Add(itemModifySelection);
        this.DropDownItems.Add(itemModifyImage);

        itemModifySelection.DropDownItems.Add(itemSelectAll);
        itemModifySelection.DropDownItems.Add(itemDisableMarquee);
        itemModifySelection.DropDownItems.Add(itemInverseMarquee);

        itemModifyImage.DropDownItems.Add(itemShiftColorIndex);

        itemRotate.DropDownItems.Add(itemRotate90);
        itemRotate.DropDownItems.Add(itemRotate180);
        itemRotate.DropDownItems.Add(itemRotate270);
    }
}
