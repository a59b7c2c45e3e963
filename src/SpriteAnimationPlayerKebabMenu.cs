/*
 * A context menu with a single item that asks the view model to show the animation speed setting;
 * its renderer takes the theme's menubar style each time the bound components change.
 */
namespace SpriteEditor
{
    /// <summary>
    /// スプライトアニメーション再生パネルに表示されるコンテクストメニューです。
    /// </summary>

    internal class SpriteAnimationPlayerKebabMenu : System.Windows.Forms.ContextMenuStrip
    {
        private MenuRenderer renderer;
        private System.Windows.Forms.ToolStripMenuItem itemAnimationSpeed = new System.Windows.Forms.ToolStripMenuItem();

        public SpriteAnimationPlayerKebabMenu(SpriteAnimationPlayerViewModel vm)
        {
            this.renderer = new MenuRenderer();

            itemAnimationSpeed.Text = SpriteEditor.Resources.Text.Cmd_AnimationSpeed + "...";
            itemAnimationSpeed.Click += (x, y) => { vm.ShowAnimationSpeed(); };

            vm.Theme.Components.Bind(x => { renderer.Style = x.Menubar; });

            this.Items.Add(itemAnimationSpeed);
            this.Renderer = renderer;
        }
    }
}
