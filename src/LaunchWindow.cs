/*
 * Hosts the launch body in a window centered on screen whose client area is 640 by 480 DPI-scaled
 * units, and activates the window once it is shown.
 */
namespace SpriteEditor
{
    /// <summary>
    /// 起動時に表示されるウィンドウです。
    /// </summary>

    internal class LaunchWindow : AdvancedForm
    {
        public readonly LaunchWindowBody Body;

        public LaunchWindow(LaunchWindowViewModel vm)
        {
            StartPosition = FormStartPosition.CenterScreen;
            Body = new LaunchWindowBody(vm);
            Body.Bounds = DpiRect(0f, 0f, 640f, 480f);
            Controls.Add(Body);
            ClientSize = DpiSize(640f, 480f);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Activate();
        }
    }
}
