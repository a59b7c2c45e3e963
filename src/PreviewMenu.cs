/*
 * Small toolbar shown over the preview, with zoom out, zoom in, a vertical separator and a camera
 * lock toggle; each button click calls the view model. Every child forwards its MouseLeave to
 * EvMouseLeave, as the menu itself does. The owner therefore hears when the pointer leaves any
 * part of the menu and can recheck visibility. Bindings keep the theme styles and icons, the lock
 * label, the lock's selected state and the buttons' enabled state in step with the view model.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class PreviewMenu : AdvancedPanel
    {
        public event Action? EvMouseLeave;

        /// <summary>
        /// The width ends at the lock button's right edge, so it reflects the last setLayout. The
        /// height is a DPI-scaled 26 plus one pixel for the top border line.
        /// </summary>
        public Size ContentSize { get => new(btCameraLock.Right, DpiRound(26) + 1); }

        private PreviewViewModel vm;
        private SqStylePlainBox style;
        private AdvancedButton btZoomOut;
        private AdvancedButton btZoomIn;
        private AdvancedButton btCameraLock;
        private AdvancedBorder border;
        private ControlGroupAlignHorizontal group;

        public PreviewMenu(PreviewViewModel vm)
        {
            this.vm = vm;

            MouseLeave += (_, _) =>
            {
                EvMouseLeave?.Invoke();
            };

            btZoomOut = new();
            btZoomOut.Size = DpiSize(24, 24);
            btZoomOut.EvClicked += () =>
            {
                vm.ZoomOut();
            };
            btZoomOut.MouseLeave += (_, _) =>
            {
                EvMouseLeave?.Invoke();
            };

            btZoomIn = new();
            btZoomIn.Size = DpiSize(24, 24);
            btZoomIn.EvClicked += () =>
            {
                vm.ZoomIn();
            };
            btZoomIn.MouseLeave += (_, _) =>
            {
                EvMouseLeave?.Invoke();
            };

            border = new(Orientation.Vertical);
            border.Width = DpiRound(8);
            border.MouseLeave += (_, _) =>
            {
                EvMouseLeave?.Invoke();
            };

            btCameraLock = new();
            btCameraLock.EvClicked += () =>
            {
                vm.ToggleCameraLocked();
            };
            btCameraLock.MouseLeave += (_, _) =>
            {
                EvMouseLeave?.Invoke();
            };

            group = new([btZoomOut, btZoomIn, border, btCameraLock]);

            Controls.AddRange(group.Controls);

            vm.Bind.Theme.Preview(this, x =>
            {
                btZoomOut.Style = x.Components.ImageButton;
                btZoomIn.Style = x.Components.ImageButton;
                btCameraLock.Style = x.Components.ImageButton;
                BackColor = x.Components.Window.Back.ToColor();
                border.Style = x.Components.Window.Border;
                btZoomIn.Image = x.Icons.ZoomIn;
                btZoomOut.Image = x.Icons.ZoomOut;
                style = x.Components.Window;
            });

            vm.Bind.Language(this, x =>
            {
                btCameraLock.Text = Resources.Text.PanelPreview_CameraLock;
            });

            vm.Bind.CanvasState(this, x =>
            {
                btCameraLock.Selected = x.PreviewLocked;
            });

            vm.Enabled.Bind(x =>
            {
                btZoomIn.Enabled = x;
                btZoomOut.Enabled = x;
                btCameraLock.Enabled = x;
            });

            setLayout();
        }

        private void setLayout()
        {
            // The lock button is sized to its text first, because its width feeds the group layout
            // and ContentSize.
            btCameraLock.AutoSizingOnlyWidth(DpiRound(4));
            // The group starts one pixel past the DPI margin, which leaves the top and left lines
            // drawn in OnPaint uncovered.
            group.UpdateLayout(new Rectangle(DpiRound(2) + 1, DpiRound(2) + 1, Width - 1, DpiRound(24)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using Pen pen = new(style.Border.ToColor());

            // Only the top and left edges are drawn, which suits the menu's place in the owner's
            // bottom-right corner.
            e.Graphics.DrawLine(pen, 0, 0, Width, 0);
            e.Graphics.DrawLine(pen, 0, 0, 0, Height);
        }
    }
}
