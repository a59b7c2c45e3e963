/*
 * Provides the sprite player's toolbar: a zoom-out and a zoom-in button in a horizontal group,
 * which call the view model's ZoomOut and ZoomIn. Styles, icons and tooltips follow the theme and
 * language bindings, and both buttons are enabled or disabled together with the view model's
 * Enabled value. Layout is redone on each size change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SpriteEditor.ViewModel;

namespace SpriteEditor;

class SpritePlayerMenu : AdvancedPanel, IDefocusablePanel
{
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent();

    SpritePlayerViewModel vm;
    AdvancedButton btZoomIn;
    AdvancedButton btZoomOut;
    ControlGroupAlignHorizontal group;
    AdvancedToolTip toolTip;

    public SpritePlayerMenu(SpritePlayerViewModel vm)
    {
        this.vm = vm;

        btZoomIn = new AdvancedButton(false);
        btZoomIn.Size = DpiSize(24, 24);
        btZoomIn.EvClicked += vm.ZoomIn;

        btZoomOut = new AdvancedButton(false);
        btZoomOut.Size = DpiSize(24, 24);
        btZoomOut.EvClicked += vm.ZoomOut;

        // The array order sets the left-to-right order, so zoom-out comes first.
        group = new ControlGroupAlignHorizontal(new IGroupableComponent[] { btZoomOut, btZoomIn });

        Controls.AddRange(group.Controls);

        toolTip = new AdvancedToolTip(this.Font);

        vm.Bind.Theme.SpritePlayer(this, x =>
        {
            toolTip.Style = x.Components.ToolTip;
            btZoomIn.Style = x.Components.ImageButton;
            btZoomOut.Style = x.Components.ImageButton;

            btZoomIn.Image = x.Icons.ZoomIn;
            btZoomOut.Image = x.Icons.ZoomOut;
        });
        vm.Bind.Language(this, x =>
        {
            toolTip.SetToolTip(btZoomIn, Resources.Text.ToolTip_ZoomIn);
            toolTip.SetToolTip(btZoomOut, Resources.Text.ToolTip_ZoomOut);
        });
        // Unlike the animation toolbar, these buttons follow the player's Enabled value rather
        // than command availability.
        vm.Enabled.Bind(this, x =>
        {
            btZoomIn.Enabled = x;
            btZoomOut.Enabled = x;
        });

        setLayout();
    }

    void setLayout()
    {
        // The group is placed in a 24-high strip with DpiRound(24) taken off the width; with Width
        // 150 and DpiRound(24) giving 24, the strip is 126 wide.
        group.UpdateLayout(new Rectangle(0, 0, Width - DpiRound(24), DpiRound(24)));
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        setLayout();
    }
}
