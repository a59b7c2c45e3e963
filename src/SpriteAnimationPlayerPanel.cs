/*
 * Combines the player's menu strip, defocus agent, highlight controls and GL drawing body into one
 * main panel. The body needs GLPaint to be initialized, so it is created immediately if GLPaint is
 * ready and otherwise when GLPaint raises EvInitialized. Until then, layout places only the menu.
 * SetResizeMode forwards to the body's suspend flag once the body exists.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// スプライトアニメーション再生パネルを扱うクラスです。
    /// </summary>

    internal class SpriteAnimationPlayerPanel : AdvancedPanel, IMainPanel, IGLMainPanel, IDefocusablePanel
    {
        private SpriteAnimationPlayerViewModel vm;
        private SpriteAnimationPlayerMenu menu;
        private SpriteAnimationPlayerBody body;

        public PanelHighlightAgent Highlight { get; }
        public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

        public SpriteAnimationPlayerPanel(SpriteAnimationPlayerViewModel vm)
        {
            this.vm = vm;
            this.menu = new SpriteAnimationPlayerMenu(vm);
            this.Highlight = new PanelHighlightAgent(this);

            this.Controls.Add(this.menu);
            this.Controls.Add(this.DefocusAgent);
            this.Controls.AddRange(this.Highlight.Controls);

            vm.Theme.Components.Bind(x =>
            {
                this.Highlight.Style = x.Highlight;
            });

            if (GLPaint.IsInitialized)
            {
                this.initBody();
            }
            else
            {
                // The body is created from this event when GLPaint is not yet ready.
                GLPaint.EvInitialized += this.initBody;
            }
        }

        private void initBody()
        {
            this.body = new SpriteAnimationPlayerBody(this.vm);
            this.Controls.Add(this.body);
            this.setLayout();
        }

        private void setLayout()
        {
            this.menu.Bounds = new System.Drawing.Rectangle(0, 0, Width, this.DpiRound(24f));

            // The body is null until GL initialization, so only the menu is placed before then.
            if (this.body != null)
            {
                // The body starts 2 units below the menu and takes the remaining height. For
                // example, a height of 300 at scale 1 gives a 24-unit menu and a body at y 26 that
                // is 274 high.
                this.body.Bounds = new System.Drawing.Rectangle(0, this.menu.Bottom + this.DpiRound(2f), Width, this.Height - this.menu.Height - this.DpiRound(2f));
            }
        }

        public void SetResizeMode(bool enabled)
        {
            if (body != null)
            {
                body.IsSuspendingRefresh = enabled;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.setLayout();
        }
    }
}
