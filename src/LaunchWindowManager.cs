/*
 * Creates the launch window for a view model and routes its new, open and clipboard buttons
 * straight to that view model. EvCompleted is raised either when the continue button is clicked or
 * when the view model reports that a canvas was opened. EvClosed is raised separately, from the
 * form's FormClosed event.
 */
namespace SpriteEditor
{
    /// <summary>
    /// 起動時ウィンドウ関連についてまとめて管理します。
    /// </summary>

    internal class LaunchWindowManager
    {
        private LaunchWindowViewModel vm;
        private LaunchWindow window;

        public event Action? EvCompleted;
        public event Action? EvClosed;

        public LaunchWindow Window { get { return this.window; } }

        public LaunchWindowManager(LaunchWindowViewModel vm)
        {
            this.vm = vm;

            window = new LaunchWindow(vm);
            window.Body.SkipButton.EvClicked += this.onSkipClicked;
            window.Body.NewButton.EvClicked += vm.New;
            window.Body.OpenButton.EvClicked += vm.Open;
            window.Body.ClipboardButton.EvClicked += vm.NewFromClipboard;
            vm.EvCanvasOpened += this.onSkipClicked;

            window.FormClosed += this.onWindowClosed;
        }

        public void Show()
        {
            this.window.Show();
        }

        public void Close()
        {
            this.window.Close();
        }
        private void onSkipClicked()
        {
            DebugTools.Log("!!!!!!!!!!!!!!!!!");
            this.EvCompleted?.Invoke();
        }

        private void onWindowClosed(object? sender, FormClosedEventArgs e)
        {
            EvClosed?.Invoke();
        }
    }
}
