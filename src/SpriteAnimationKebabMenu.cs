/*
 * Builds the right-click menu of four commands for the sprite animation panel. Each item's click
 * calls one view model method, and the view model's bindings keep the item labels, enabled states,
 * shortcut hints and renderer style up to date. Everything is wired in the constructor. The
 * renderer is attached last, after the items have been added.
 */
using System.Windows.Forms;

using SpriteEditor.ViewModel;
using SpriteEditor.Resources;

namespace SpriteEditor;

internal class SpriteAnimationKebabMenu : ContextMenuStrip
{
    /// <summary>
    /// Kept as a field so that the theme binding can swap its Style at any time after construction.
    /// </summary>
    private MenuRenderer renderer;

    private ToolStripMenuItem itemAnimationSpeed = new();
    private ToolStripMenuItem itemDisable = new();
    private ToolStripMenuItem itemEditorSettings = new();
    private ToolStripMenuItem itemLayoutSettings = new();

    public SpriteAnimationKebabMenu(SpriteEditor.ViewModel.SpriteAnimationMenuViewModel vm)
    {
        this.renderer = new();

        // Events
        this.itemAnimationSpeed.Click += (x, y) => vm.ShowAnimationSpeed();
        this.itemDisable.Click += (x, y) => vm.DisableAnimation();
        this.itemEditorSettings.Click += (x, y) => vm.ShowEditorSettings();
        this.itemLayoutSettings.Click += (x, y) => vm.ShowLayoutSettings();

        // Bindings

        vm.Bind.Theme.SpriteAnimation(this, x => { this.renderer.Style = x.Components.MenuBar; });
        vm.Bind.Language(this,
            x =>
            {
                // Three of the four labels get a trailing "..."; the disable command is shown
                // without one.
                this.itemAnimationSpeed.Text = SpriteEditor.Resources.Text.Cmd_AnimationSpeed + "...";
                this.itemDisable.Text = SpriteEditor.Resources.Text.Cmd_DisableAnimation;
                this.itemEditorSettings.Text = SpriteEditor.Resources.Text.Cmd_EditorSettings_InPanel + "...";
                this.itemLayoutSettings.Text = SpriteEditor.Resources.Text.Cmd_LayoutSettings + "...";
            }
        );
        vm.Bind.CommandAvailability(this,
            x =>
            {
                // Each item's enabled state is looked up by its command name in the availability
                // snapshot passed to the callback.
                this.itemAnimationSpeed.Enabled = x.Get(Domain.Command.CmdName.AnimationSpeed);
                this.itemDisable.Enabled = x.Get(Domain.Command.CmdName.DisableAnimation);
                this.itemEditorSettings.Enabled = x.Get(Domain.Command.CmdName.EditorSettings);
                this.itemLayoutSettings.Enabled = x.Get(Domain.Command.CmdName.LayoutSettings);
            }
        );
        vm.Bind.Shortcut(this,
            x =>
            {
                // ShortcutKeyDisplayString only sets the text shown beside the item; it does not
                // register a key handler.
                this.itemAnimationSpeed.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.AnimationSpeed);
                this.itemDisable.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.DisableAnimation);
                this.itemEditorSettings.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.EditorSettings);
                this.itemLayoutSettings.ShortcutKeyDisplayString = x.Get(Domain.Command.CmdName.LayoutSettings);
            }
        );

        // Items
        this.Items.Add(this.itemAnimationSpeed);
        this.Items.Add(this.itemDisable);
        this.Items.Add(new ToolStripSeparator());
        this.Items.Add(this.itemEditorSettings);
        this.Items.Add(this.itemLayoutSettings);

        this.Renderer = this.renderer;
    }
}
