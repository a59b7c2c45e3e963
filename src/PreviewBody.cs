/*
 * OpenGL canvas that shows the preview view model's layers and forwards mouse input to it. The
 * mouse handlers convert the button to SqButtonType and pass the position, the modifier keys and
 * the wheel delta. A press also raises EvDefocus and opens a drag with uiState.DragStart, which
 * the release closes with DragEnd. A 60 FPS TimerAgent, started when the control loads, runs
 * vm.Tick on the UI thread, and EvViewDataUpdated triggers repaints. The Enabled binding controls
 * both the cursor and the disabled overlay.
 */
using SpriteEditor.Windows;

namespace SpriteEditor
{
    internal class PreviewBody : AdvancedGLControlForCanvas, IDefocusable
    {
        public event Action? EvDefocus;

        public SqStylePlainBox Style = new();
        public SqStylePlainBox windowStyle = new();

        private PreviewViewModel vm;
        private UiStateService uiState;
        private TimerAgent timer = new();
        private Cursor cursor = Cursors.Default;
        private bool enabled;

        public PreviewBody(PreviewViewModel vm, UiStateService uiState)
        {
            this.vm = vm;
            this.uiState = uiState;

            vm.Bind.Theme.Preview(this, x =>
            {
                Style = x.Body;
                windowStyle = x.Components.Window;
            });

            vm.Enabled.Bind(this, x =>
            {
                enabled = x;
                setCursor();
                Invalidate();
            });

            vm.CursorType.Bind(this, type =>
            {
                cursor = WindowsResources.GetCursor(type);
                setCursor();
            });

            vm.EvViewDataUpdated += Invalidate;

            timer.FPS = 60;
            timer.EvTick += onTimerTick;
        }

        private void setCursor()
        {
            // The view model's cursor is shown only while the control is enabled, so a change to
            // either value re-runs this.
            Cursor = enabled ? cursor : Cursors.Default;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            timer.Start();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EvDefocus?.Invoke();
            // The wheel delta passes through Brabenia.Clamp with bounds -1 and 1, so the view
            // model gets the direction of a notch rather than its size.
            vm.MouseDown(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
            uiState.DragStart();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            vm.MouseMove(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            vm.MouseUp(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
            uiState.DragEnd();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            vm.MouseWheel(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            vm.MouseEnter();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            vm.MouseLeave();
        }

        private SqButtonType convertButton(MouseButtons button)
        {
            if (button == MouseButtons.Left) return SqButtonType.Left;
            if (button == MouseButtons.Right) return SqButtonType.Right;
            if (button == MouseButtons.Middle) return SqButtonType.Middle;
            // Any value other than exactly Left, Right or Middle becomes None.
            return SqButtonType.None;
        }

        private void onTimerTick(float delta)
        {
            try
            {
                // Invoke runs the tick on the control's thread and waits for it. Any exception
                // from the tick is swallowed, and that tick is skipped.
                Invoke(() =>
                {
                    vm.Tick(delta);
                });
            }
            catch
            {
                return;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Each resize passes the DPI scale and the new size to the view model.
            vm.SetViewport(DpiScale, Size);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The steps run in this order: clear to the body background, draw each layer, draw the
            // disabled overlay and the border, then swap buffers to show the frame.
            GLPaint.SetTargetControl(this);
            GLPaint.Clear32(Style.Back);
            foreach (var layer in vm.GetViewData().Data)
                PaintWidgetGraphics(layer);
            // The overlay uses the window background with alpha 255 minus DisabledOpacity. For
            // example, an opacity of 128 gives alpha 127.
            if (!vm.Enabled.Value) GLPaint.FillRect32(new Rectangle(0, 0, Width, Height), BrabeniaColor.FromARGB((byte)(255 - windowStyle.DisabledOpacity), windowStyle.Back.R, windowStyle.Back.G, windowStyle.Back.B), true);
            GLPaint.DrawRect32(0, 0, Width, Height, 1, Style.Border, false);
            if (!vm.Enabled.Value) GLPaint.FillRect32(new Rectangle(0, 0, Width, Height), BrabeniaColor.FromARGB((byte)(255 - windowStyle.DisabledOpacity), windowStyle.Back.R, windowStyle.Back.G, windowStyle.Back.B), true);
            SwapBuffers();
        }
    }
}
