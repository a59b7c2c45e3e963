/*
 * Draws the sprite animation preview with GL. Each paint clears to the theme background, draws the
 * main sprite only when paint data is enabled, draws a one-pixel border and swaps buffers. It
 * repaints whenever the view model's paint data is refreshed, and reports its size at construction
 * and on every resize. Mouse down raises EvDefocus and the mouse wheel zooms.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// スプライトアニメーション再生用のパネルの余白のデザインやイベントを扱うクラスです。
    /// </summary>

    internal class SpriteAnimationPlayerBody : AdvancedGLControlForCanvas, IDefocusable
    {
        private bool isSuspendingRefresh;
        private SpriteAnimationPlayerViewModel vm;

        public event Action? EvDefocus;

        /// <summary>
        /// マウス操作中などの状態で、OnPaintの内容を一時的に描かないようにします。
        /// </summary>
        public bool IsSuspendingRefresh
        {
            get { return isSuspendingRefresh; }
            set { isSuspendingRefresh = value; this.Invalidate(); }
        }

        /// <summary>
        /// プレビュー余白用のGUIイベントを初期化します。
        /// </summary>
        public SpriteAnimationPlayerBody(SpriteAnimationPlayerViewModel vm)
        {
            // A plain default style is used until the theme binding assigns the preview body
            // style.
            this.Style = new EditorStylePlainBox();
            this.vm = vm;

            vm.Theme.Preview.Bind(x =>
            {
                this.Style = x.Body.Body;
            });
            vm.PaintData.EvRefreshed += Invalidate;
            vm.PaintData.SetPanelSize(this.Size);
        }

        public EditorStylePlainBox Style;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EvDefocus?.Invoke();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Any delta that is not positive, including zero, zooms out.
            if (e.Delta > 0)
            {
                vm.ZoomIn();
            }
            else
            {
                vm.ZoomOut();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            vm.PaintData.SetPanelSize(this.Size);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            GLPaint.SetTargetControl(this);
            GLPaint.Clear32(Style.Back);
            if (vm.PaintData.Base.Enabled)
            {
                PaintSpriteMain(vm.PaintData.Main, vm.PaintData.Background);
            }
            // The border is drawn after the sprite so it stays on top, and SwapBuffers then
            // presents the finished frame.
            GLPaint.DrawRect32(0, 0, Width, Height, 1, Style.Border, false);
            this.SwapBuffers();
        }
    }
}
