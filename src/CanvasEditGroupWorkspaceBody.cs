/*
 * An OpenGL-drawn control that passes mouse input to the view model and paints the view model's
 * view data. The constructor subscribes to view-model events and bindings, and Dispose removes
 * them. The timer starts on load at 60 FPS and calls vm.Tick through Invoke. Painting clears to
 * the body colour, draws each widget graphic, adds a translucent overlay when disabled, and then
 * swaps buffers.
 */
using SpriteEditor.Windows;
using System.Drawing;

namespace SpriteEditor {
    internal class CanvasEditGroupWorkspaceBody : AdvancedGLControlForCanvas, IDefocusable {
        public event Action EvDefocus = () => { };

        private CanvasEditGroupWorkspaceViewModel vm;
        private UiStateService uiState;
        private SqStylePlainBox style = new SqStylePlainBox();
        private SqStylePlainBox windowStyle = new SqStylePlainBox();
        private TimerAgent timer = new TimerAgent();

        public CanvasEditGroupWorkspaceBody(CanvasEditGroupWorkspaceViewModel vm, UiStateService uiState) {
            this.vm = vm;
            this.uiState = uiState;
            vm.EvRequestToShowMarqueeMenu += onRequestToShowMarqueeMenu;
            // Theme changes replace the body, window and toast styles used by painting.
            vm.Bind.Theme.CanvasEdit(this, x => {
                style = x.Body;
                windowStyle = x.Components.Window;
                ToastStyle = x.Components.Toast;
            });
            // Repaints so the disabled overlay is added or removed.
            vm.Enabled.Bind(this, _ => Invalidate());
            vm.CursorType.Bind(this, type => Cursor = WindowsResources.GetCursor(type));
            vm.EvViewDataUpdated += Invalidate;
            timer.FPS = 60d;
            timer.EvTick += onTimerTick;
        }

        protected override void Dispose(bool disposing) {
            // Detaching these handlers keeps the view model from calling into this control after
            // it is disposed.
            vm.EvRequestToShowMarqueeMenu -= onRequestToShowMarqueeMenu;
            vm.Enabled.Unbind(this);
            vm.CursorType.Unbind(this);
            vm.EvViewDataUpdated -= Invalidate;
            GLPaint.RemoveGLControl(this);
            timer.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            timer.Start();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // Defocus is raised before the view model handles the press.
            EvDefocus();
            // The wheel delta is clamped to -1, 0 or 1, so 120 becomes 1.
            vm.MouseDown(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
            // DragStart here is paired with DragEnd in OnMouseUp.
            uiState.DragStart();
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            vm.MouseMove(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            vm.MouseUp(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
            uiState.DragEnd();
        }

        protected override void OnMouseWheel(MouseEventArgs e) {
            base.OnMouseWheel(e);
            vm.MouseWheel(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
        }

        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            vm.MouseEnter();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            vm.MouseLeave();
        }

        private SqButtonType convertButton(MouseButtons button) {
            switch (button) {
                case MouseButtons.Left: return SqButtonType.Left;
                case MouseButtons.Right: return SqButtonType.Right;
                case MouseButtons.Middle: return SqButtonType.Middle;
                // Combinations of buttons and the extra buttons all map to None.
                default: return SqButtonType.None;
            }
        }

        private void onRequestToShowMarqueeMenu(bool marqueeEnabled) {
            if (marqueeEnabled) {
                var menu = new CanvasEditGroupWorkspaceEnabledMarqueeMenu(vm);
                menu.Closed += (x, y) => {
                    // BeginInvoke delays disposal until the Closed handler has returned, so the
                    // menu is not disposed inside its own event.
                    menu.BeginInvoke(() => { menu.Dispose(); });
                };
                // Opens at the mouse position in screen coordinates.
                menu.Show(Cursor.Position);
            }
            else {
                var menu = new CanvasEditGroupWorkspaceDisabledMarqueeMenu(vm);
                menu.Closed += (x, y) => {
                    menu.BeginInvoke(() => { menu.Dispose(); });
                };
                menu.Show(Cursor.Position);
            }
        }

        private void onTimerTick(float delta) {
            try {
                // Invoke runs the tick on the control's UI thread, whichever thread raised it.
                Invoke(() => {
                    vm.Tick(delta);
                });
            }
            catch {
            }
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Keeps the view model's viewport matching the control's size and DPI scale.
            vm.SetViewport(DpiScale, Size);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            GLPaint.SetTargetControl(this);
            GLPaint.Clear32(style.Back);
            foreach (var graphics in vm.GetViewData().Graphics.Data) PaintWidgetGraphics(graphics);
            // The overlay alpha is 255 minus DisabledOpacity, so an opacity of 55 gives alpha 200
            // over the window's back colour.
            if (!vm.Enabled.Value) GLPaint.FillRect32(new Rectangle(0, 0, Width, Height), BrabeniaColor.FromARGB((byte)(255 - windowStyle.DisabledOpacity), windowStyle.Back.R, windowStyle.Back.G, windowStyle.Back.B), true);
            // Presents the finished frame. Nothing drawn appears before this call.
            SwapBuffers();
        }
    }
}
