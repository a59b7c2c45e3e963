/*
 * Builds the player's menu strip, with zoom-in and zoom-out image buttons arranged by a horizontal
 * control group whose clicks go straight to the view model. Theme bindings supply the button and
 * tooltip styles and the icons, string bindings supply the tooltips, and enabled flags from the
 * view model switch each button separately. The group is laid out once at construction and again
 * on every resize.
 */
namespace SpriteEditor
{
    /// <summary>
    /// スプライトアニメーション再生パネルのメニューバーを扱うクラスです。
    /// </summary>

    internal class SpriteAnimationPlayerMenu : AdvancedPanel, IDefocusablePanel
    {
        private SpriteAnimationPlayerViewModel vm;
        private AdvancedButton btPlayPause;
        private AdvancedButton btZoomIn;
        private AdvancedButton btZoomOut;
        private AdvancedBorder border;
        private ControlGroupAlignHorizontal group;
        private AdvancedToolTip toolTip;
        private System.Drawing.Bitmap iconPlay;
        private System.Drawing.Bitmap iconPause;

        public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

        public SpriteAnimationPlayerMenu(SpriteAnimationPlayerViewModel vm)
        {
            this.vm = vm;

            btZoomIn = new AdvancedButton(false);
            btZoomIn.Size = this.DpiSize(24f, 24f);
            btZoomIn.EvClicked += vm.ZoomIn;

            btZoomOut = new AdvancedButton(false);
            btZoomOut.Size = this.DpiSize(24f, 24f);
            btZoomOut.EvClicked += vm.ZoomOut;

            group = new ControlGroupAlignHorizontal(new IGroupableComponent[] { btZoomIn, btZoomOut });
            this.Controls.AddRange(group.Controls);

            // The tooltip is created with the panel's current Font.
            this.toolTip = new AdvancedToolTip(Font);

            vm.Theme.Components.Bind(x =>
            {
                this.toolTip.Style = x.ToolTip;
                this.btZoomIn.Style = x.ImageButton;
                this.btZoomOut.Style = x.ImageButton;
            });

            vm.Theme.SpriteAnimationPlayer.Bind(x =>
            {
                this.btZoomIn.Image = x.Menu.IconZoomIn.Bitmap;
                this.btZoomOut.Image = x.Menu.IconZoomOut.Bitmap;

                this.iconPlay = x.Menu.IconPlay.Bitmap;
                this.iconPause = x.Menu.IconPause.Bitmap;
            });

            vm.Properties.IsPlaying.Bind(x =>
            {
            });

            vm.Properties.Strings.Bind(x =>
            {
                this.toolTip.SetToolTip(this.btZoomIn, x.ZoomIn);
                this.toolTip.SetToolTip(this.btZoomOut, x.ZoomOut);
            });

            vm.Properties.Enabled.Bind(x =>
            {
                // Each button is enabled on its own, so one zoom direction can be disabled while
                // the other stays available.
                this.btZoomIn.Enabled = x.ZoomIn;
                this.btZoomOut.Enabled = x.ZoomOut;
            });

            this.setLayout();
        }

        private void setLayout()
        {
            // The group gets a strip 24 DPI units high whose width leaves 24 units free at the
            // right. For example, a width of 200 at scale 1 gives a strip 176 wide.
            this.group.UpdateLayout(new System.Drawing.Rectangle(0, 0, Width - DpiRound(24f), DpiRound(24f)));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.setLayout();
        }
    }
}
