/*
 * Builds the launch screen's five text buttons and exposes four of them so a caller can wire their
 * clicks. The recent-file button is handled here by passing the first recent entry to the view
 * model. One theme binding restyles every button, and positions are fixed DPI-scaled rectangles
 * that are reapplied on each resize. Disposal releases that binding and then disposes the view
 * model.
 */
namespace SpriteEditor
{
    /// <summary>
    /// 起動時に表示されるウィンドウの本体です。
    /// </summary>

    internal class LaunchWindowBody : AdvancedPanel
    {
        private LaunchWindowViewModel vm;
        private AdvancedButton btNew;
        private AdvancedButton btOpen;
        private AdvancedButton btClipboard;
        private AdvancedButton btSkip;
        private AdvancedButton btOpenRecent;

        /// <summary>
        /// The recent-file button has no accessor here, because its click is wired inside the
        /// constructor.
        /// </summary>
        public AdvancedButton NewButton { get { return btNew; } }
        public AdvancedButton OpenButton { get { return btOpen; } }
        public AdvancedButton ClipboardButton { get { return btClipboard; } }
        public AdvancedButton SkipButton { get { return btSkip; } }

        public LaunchWindowBody(LaunchWindowViewModel vm)
        {
            this.vm = vm;

            btNew = new AdvancedButton(true);
            btNew.Text = "新規作成...";

            btOpen = new AdvancedButton(true);
            btOpen.Text = "開く...";

            btOpenRecent = new AdvancedButton(true);
            btOpenRecent.Text = "テスト";
            // The recent area opens the most recent file, and names it when there is one.
            if (vm.RecentFiles.Length > 0) btOpenRecent.Text = vm.RecentFiles[0];
            btOpenRecent.EvClicked += () => vm.OpenRecent(vm.RecentFiles.FirstOrDefault());

            btClipboard = new AdvancedButton(true);
            btClipboard.Text = "クリップボードから新規作成";

            btSkip = new AdvancedButton(true);
            btSkip.Text = "続行";

            Controls.Add(btNew);
            Controls.Add(btOpen);
            Controls.Add(btClipboard);
            Controls.Add(btOpenRecent);
            Controls.Add(btSkip);

            // The binding is registered against this panel so that the Release call in Dispose can
            // detach it, and all five buttons share the one text-button style.
            vm.Bind.Theme.Common(this, x => {
                foreach (var button in new[] { btNew, btOpen, btClipboard, btOpenRecent, btSkip })
                    button.Style = x.Components.TextButton;
            });
        }

        protected override void Dispose(bool disposing)
        {
            // The binding is released before the view model is disposed, and this panel disposes
            // the view model it was handed.
            vm.Bind.Release(this);
            vm.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions assume a 640 by 480 body: the recent button fills the band from 48 to 432,
        /// between the top row that ends at 40 and the continue button that starts at 440.
        /// </summary>
        private void setLayout()
        {
            btNew.Bounds = DpiRect(8f, 8f, 96f, 32f);
            btOpen.Bounds = DpiRect(112f, 8f, 96f, 32f);
            btClipboard.Bounds = DpiRect(472f, 8f, 160f, 32f);
            btOpenRecent.Bounds = DpiRect(8f, 48f, 624f, 384f);
            btSkip.Bounds = DpiRect(472f, 440f, 96f, 32f);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.setLayout();
        }
    }
}
