/*
 * Builds the right-click menu for the sprite animation list and forwards each item's click to the
 * matching view-model method. The view model's Bind object sets everything the items show: their
 * text when the language changes, the renderer style when the theme changes, their enabled state
 * from command availability, and their shortcut text. Each binding is registered with the menu
 * itself as owner. Dispose hands that same owner back before the base disposal runs.
 */
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.Resources;

namespace SpriteEditor;

class SpriteAnimationListViewContextMenu : ContextMenuStrip
{
    SpriteAnimationListContextMenuViewModel vm;
    MenuRenderer renderer;

    ToolStripMenuItem itemDuplicateSprites = new ToolStripMenuItem();
    ToolStripMenuItem itemCutSprites = new ToolStripMenuItem();
    ToolStripMenuItem itemCopySprites = new ToolStripMenuItem();
    ToolStripMenuItem itemPasteSprites = new ToolStripMenuItem();
    ToolStripMenuItem itemDeleteSprites = new ToolStripMenuItem();

    public SpriteAnimationListViewContextMenu(SpriteAnimationListContextMenuViewModel vm)
    {
        this.vm = vm;
        renderer = new MenuRenderer();

        // The handlers ignore sender and event args, and the items hold no data of their own, so
        // every command takes its context from the view model.
        itemDuplicateSprites.Click += (x, y) => { vm.DuplicateSprites(); };
        itemCutSprites.Click += (x, y) => { vm.CutSprites(); };
        itemCopySprites.Click += (x, y) => { vm.CopySprites(); };
        itemPasteSprites.Click += (x, y) => { vm.PasteSprites(); };
        itemDeleteSprites.Click += (x, y) => { vm.DeleteSprites(); };

        vm.Bind.Language(this, x =>
        {
            itemDuplicateSprites.Text = Resources.Text.Cmd_DuplicateSprites;
            itemCutSprites.Text = Resources.Text.Cmd_Cut;
            itemCopySprites.Text = Resources.Text.Cmd_Copy;
            itemPasteSprites.Text = Resources.Text.Cmd_Paste;
            itemDeleteSprites.Text = Resources.Text.Cmd_Delete;
        });
        vm.Bind.Theme.SpriteAnimation(this, x =>
        {
            renderer.Style = x.Components.MenuBar;
        });
        vm.Bind.CommandAvailability(this, x =>
        {
            // Enabled state is read with the sprite-specific command names (DuplicateSprites,
            // CutSprites, ...), while the shortcut text below uses the general names (Duplicate,
            // Cut, ...), so each item shows the key bound to the general command.
            itemDuplicateSprites.Enabled = x.Get(Domain.Command.CmdName.DuplicateSprites);
            itemCutSprites.Enabled = x.Get(Domain.Command.CmdName.CutSprites);
            itemCopySprites.Enabled = x.Get(Domain.Command.CmdName.CopySprites);
            itemPasteSprites.Enabled = x.Get(Domain.Command.CmdName.PasteSprites);
            itemDeleteSprites.Enabled = x.Get(Domain.Command.CmdName.DeleteSprites);
        });
        vm.Bind.Shortcut(this, x =>
        {
            itemDuplicateSprites.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Duplicate);
            itemCutSprites.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Cut);
            itemCopySprites.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Copy);
            itemPasteSprites.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Paste);
            itemDeleteSprites.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.Delete);
        });

        // The two separators split the items into three groups: duplicate, then cut/copy/paste,
        // then delete.
        Items.Add(itemDuplicateSprites);
        Items.Add(new ToolStripSeparator());
        Items.Add(itemCutSprites);
        Items.Add(itemCopySprites);
        Items.Add(itemPasteSprites);
        Items.Add(new ToolStripSeparator());
        Items.Add(itemDeleteSprites);
        // The renderer is kept in a field so the theme binding can change its Style later without
        // assigning a new Renderer to the menu.
        Renderer = renderer;
    }

    protected override void Dispose(bool disposing)
    {
        // All four Bind registrations above used this menu as their owner, so it is passed to
        // Release before the base class disposes the items.
        vm.Bind.Release(this);
        base.Dispose(disposing);
    }
}
