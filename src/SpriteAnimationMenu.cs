/*
 * Lays out the toolbar above the sprite animation list. A horizontal row holds the add, delete,
 * play/pause and player-visibility buttons, split by two vertical borders, and a kebab drop-down
 * pinned to the right edge opens a SpriteAnimationKebabMenu built on the same view model. Clicks
 * go straight to view-model methods. The view model's bindings send back theme styles and icons,
 * tooltip text, enabled state, the player-visible setting, the adding mode and the playing state.
 * The play/pause button uses one image slot for two icons, which setPlayPauseButtonIcon swaps
 * whenever the theme or the playing state changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.ViewModel;

namespace SpriteEditor;

class SpriteAnimationMenu : AdvancedPanel, IDefocusablePanel
{
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent();

    SpriteAnimationMenuViewModel vm;
    AdvancedButton btAddSpriteFrame;
    AdvancedButton btDeleteSpriteFrames;
    AdvancedButton btPlayerVisible;
    AdvancedButton btPlayPause;
    AdvancedBorder border0;
    AdvancedBorder border1;
    ControlGroupAlignHorizontal group;
    AdvancedDropDownButton btKebab;

    AdvancedToolTip toolTip;
    /// <summary>
    /// Both icons are cached from the current theme so a change in playing state can swap the image
    /// without the theme object at hand.
    /// </summary>
    IReadOnlyGuiImage32 iconPlay;
    IReadOnlyGuiImage32 iconPause;


    public SpriteAnimationMenu(SpriteAnimationMenuViewModel vm)
    {
        this.vm = vm;

        btAddSpriteFrame = new AdvancedButton(false);
        btAddSpriteFrame.Size = DpiSize(24, 24);
        btAddSpriteFrame.EvClicked += vm.ModeChangeAddSpriteFrame;

        btDeleteSpriteFrames = new AdvancedButton(false);
        btDeleteSpriteFrames.Size = DpiSize(24, 24);
        btDeleteSpriteFrames.EvClicked += vm.DeleteSprites;
        // Deleting acts on the sprites selected in the list, so the click leaves the focus (and
        // with it the sprite command target) where it is.
        btDeleteSpriteFrames.ClickDefocus = false;

        btPlayPause = new AdvancedButton(false);
        btPlayPause.Size = DpiSize(24, 24);
        btPlayPause.EvClicked += vm.PlayPause;

        btPlayerVisible = new AdvancedButton(false);
        btPlayerVisible.Size = DpiSize(24, 24);
        btPlayerVisible.EvClicked += vm.ChangePlayerEnabled;

        border0 = new AdvancedBorder(Orientation.Vertical);
        border0.Margin = DpiPadding(4, 0 , 4, 0);

        border1 = new AdvancedBorder(Orientation.Vertical);
        border1.Margin = DpiPadding(4, 0, 4, 0);

        group = new ControlGroupAlignHorizontal(new IGroupableComponent[]
            {btAddSpriteFrame, btDeleteSpriteFrames, border0, btPlayPause, border1, btPlayerVisible});

        btKebab = new AdvancedDropDownButton(false);
        btKebab.Size = DpiSize(24, 24);
        btKebab.MenuStrip = new SpriteAnimationKebabMenu(vm);
        // As with the delete button, clicking the kebab does not defocus, so commands picked from
        // its menu act on the same target as before the click.
        btKebab.ClickDefocus = false;
        btKebab.IsRightAligned = true;

        // Only the group's controls go through the group layout; the kebab button sits outside the
        // group rectangle and is placed by setLayout.
        Controls.AddRange(group.Controls);
        Controls.Add(btKebab);


        toolTip = new AdvancedToolTip(this.Font);

        vm.Bind.Theme.SpriteAnimation(this, x =>
        {
            toolTip.Style = x.Components.ToolTip;

            btAddSpriteFrame.Style = x.AddButton;
            btDeleteSpriteFrames.Style = x.Components.ImageButton;
            btPlayPause.Style = x.Components.ImageButton;
            btPlayerVisible.Style = x.Components.ImageButton;
            btKebab.Style = x.Components.ImageButton;

            border0.ForeColor = x.Components.Window.Border.ToColor();
            border1.ForeColor = x.Components.Window.Border.ToColor();


            btAddSpriteFrame.Image = x.Icons.AddSprite;
            btDeleteSpriteFrames.Image = x.Icons.DeleteSprites;

            iconPlay = x.Icons.Play;
            iconPause = x.Icons.Pause;

            btPlayerVisible.Image = x.Icons.SpritePlayer;

            btKebab.Image = x.Icons.Kebab;

            // The icons were just replaced, so the play/pause image is set again from the current
            // playing state; otherwise it would keep the previous theme's icon until playback next
            // toggled.
            setPlayPauseButtonIcon(vm.IsSpritePlaying.Value);
        });
        vm.Bind.Language(this, x =>
        {
            toolTip.SetToolTip(btAddSpriteFrame, Resources.Text.Cmd_SpriteAdd);
            toolTip.SetToolTip(btDeleteSpriteFrames, Resources.Text.Cmd_DeleteSprites);
            toolTip.SetToolTip(btPlayPause, Resources.Text.Cmd_SpritePlayPause);
            toolTip.SetToolTip(btPlayerVisible, Resources.Text.Cmd_ToggleSpritePlayerVisible);
        });
        vm.Bind.CommandAvailability(this, x =>
        {
            btAddSpriteFrame.Enabled = x.Get(Domain.Command.CmdName.AddSprite);
            btDeleteSpriteFrames.Enabled = x.Get(Domain.Command.CmdName.DeleteSprites);
            btPlayPause.Enabled = x.Get(Domain.Command.CmdName.SpritePlayPause);
            btPlayerVisible.Enabled = x.Get(Domain.Command.CmdName.SpritePlayerVisible);
        });

        vm.Bind.Settings(this, x =>
        {
            // The click only calls vm.ChangePlayerEnabled; the button's selected look follows the
            // setting as it comes back through this binding rather than being toggled locally.
            btPlayerVisible.Selected = x.SpritePlayerVisible;
        });

        vm.IsSpritePlaying.Bind(this, x =>
        {
            setPlayPauseButtonIcon(x);
        });
        vm.IsAdding.Bind(this, x =>
        {
            // The add button shows as selected for as long as the view model reports adding mode.
            btAddSpriteFrame.Selected = x;
        });

        setLayout();
    }

    void setLayout()
    {
        // The group gets a 24-high strip one button narrower than the panel, and the kebab takes
        // that last slot: with Width 200 and DpiRound(24) giving 24, the group spans x 0 to 176
        // and the kebab sits at x 176.
        group.UpdateLayout(new Rectangle(0, 0, Width - DpiRound(24), DpiRound(24)));
        btKebab.Location = new Point(Width - DpiRound(24), 0);
    }

    void setPlayPauseButtonIcon(bool value)
    {
        // True means playing, so the button offers pause; false shows play. Invalidate makes the
        // button repaint with the new image.
        btPlayPause.Image = value ? iconPause : iconPlay;
        btPlayPause.Invalidate();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        // Runs after the base call so setLayout sees the new Width.
        setLayout();
    }
}
