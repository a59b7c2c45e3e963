/*
 * Keeps a RectangleCoordinate in unscaled units in step with a WinForms control, a form's client
 * area or a VirtualPanel. The target's pixel bounds equal the coordinate times the scale from
 * WindowsGUI.GetDpiScale. Changes flow both ways: coordinate events push rounded pixels to the
 * target, and the target's move, resize and DPI events pull its pixels back, divided by the scale.
 * In each class the isFixing flag drops the echo event that the class's own write triggers, so a
 * value is not rounded and written back in a loop.
 */
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// Syncs both location and size. Coord is exposed as the interface, so callers change the
    /// rectangle through it and the control follows.
    /// </summary>
    internal class CoordinateConnectorForControl
    {
        private const float BASIC_DPI = 96f;
        private RectangleCoordinate coord;
        public IRectangleCoordinate Coord => coord;
        private Control control;
        private bool isFixing; // 座標とコントロールの位置を相互に修正していることを表すフラグ
        /// <summary>
        /// Read anew on each use, so every conversion uses the scale in force at that moment.
        /// </summary>
        private float dpiScale => WindowsGUI.GetDpiScale(); 

        public CoordinateConnectorForControl(Control control)
        {
            this.control = control;
            this.coord = new RectangleCoordinate();
            this.coord.EvLocationChanged += setCoordLocation;
            this.coord.EvSizeChanged += setCoordSize;
            this.control.LocationChanged += (x,y) => setControlLocation();
            this.control.SizeChanged += (x,y) => setControlSize();
            // On a DPI change, the control's new pixel bounds are read back into the coordinate
            // with the new scale.
            this.control.DpiChangedBeforeParent += (x,y) => {
                setControlLocation();
                setControlSize();
            };
            // The new coordinate starts at (0,0), so this first moves the control to the origin.
            // Size goes the other way: the coordinate takes the control's current pixel size.
            this.setCoordLocation();
            this.setControlSize();
        }

        private void setCoordLocation()
        {
            if (isFixing) return;
            isFixing = true;
            // Example with scale 1.5: coordinate (10, 20.3) becomes pixels (15, 30), since RoundI
            // rounds 30.45. Setting Location raises LocationChanged, which setControlLocation
            // ignores while isFixing is set.
            control.Location = new Point(
                Nztk.RoundI(coord.X * dpiScale),
                Nztk.RoundI(coord.Y * dpiScale));
            isFixing = false;
        }

        private void setCoordSize()
        {
            if (isFixing) return;
            isFixing = true;
            control.Size = new Size(
                Nztk.RoundI(coord.Width * dpiScale),
                Nztk.RoundI(coord.Height * dpiScale));
            isFixing = false;
        }

        private void setControlLocation()
        {
            if (isFixing) return;
            // A zero or negative scale would divide to infinity or flip signs, so the coordinate
            // is left as it was.
            if (dpiScale <= 0) return;
            isFixing = true;
            // Example with scale 1.5: pixel location (15, 31) gives (10, 20.67), kept unrounded as
            // floats.
            coord.Location = new PointF(control.Location.X / dpiScale, control.Location.Y / dpiScale);
            isFixing = false;
        }

        private void setControlSize()
        {
            if (isFixing) return;
            if (dpiScale <= 0) return;
            isFixing = true;
            coord.Size = new SizeF(control.Width / dpiScale, control.Height / dpiScale);
            isFixing = false;
        }
    }

    /// <summary>
    /// Size-only counterpart for a form. It tracks ClientSize, so borders and the title bar are
    /// left out.
    /// </summary>
    internal class CoordinateConnectorForForm
    {
        private const float BASIC_DPI = 96f;       
        private IRectangleCoordinateSizeOnly coord;
        public IRectangleCoordinateSizeOnly Coord => coord;
        private Form form;
        private bool isFixing; // 座標とコントロールの位置を相互に修正していることを表すフラグ
        private float dpiScale => WindowsGUI.GetDpiScale(); 

        public CoordinateConnectorForForm(Form form)
        {
            this.form = form;
            this.coord = new RectangleCoordinate();
            this.coord.EvSizeChanged += setCoordSize;
            this.form.SizeChanged += (x,y) => setControlSize();
            this.form.DpiChangedBeforeParent += (x,y) => {
                setControlSize();
            };
            this.setControlSize();
        }

        private void setCoordSize()
        {
            if (isFixing) return;
            isFixing = true;
            // Writing ClientSize raises SizeChanged on the form; the flag stops setControlSize
            // from reading the rounded value back.
            form.ClientSize = new Size(
                Nztk.RoundI(coord.Width * dpiScale),
                Nztk.RoundI(coord.Height * dpiScale));
            isFixing = false;
        }

        private void setControlSize()
        {
            if (isFixing) return;
            if (dpiScale <= 0) return;
            isFixing = true;
            coord.Size = new SizeF(form.ClientSize.Width / dpiScale, form.ClientSize.Height / dpiScale);
            isFixing = false;
        }
    }

    /// <summary>
    /// Same two-way sync as the control version, driven by VirtualPanel's own location, size and
    /// DPI events.
    /// </summary>
    internal class CoordinateConnectorForVirtual
    {
        private const float BASIC_DPI = 96f;
        private RectangleCoordinate coord;
        public IRectangleCoordinate Coord => coord;
        private VirtualPanel panel;
        private bool isFixing; // 座標とコントロールの位置を相互に修正していることを表すフラグ
        private float dpiScale => WindowsGUI.GetDpiScale(); 

        public CoordinateConnectorForVirtual(VirtualPanel panel)
        {
            this.panel = panel;
            this.coord = new RectangleCoordinate();
            this.coord.EvLocationChanged += setCoordLocation;
            this.coord.EvSizeChanged += setCoordSize;
            this.panel.EvLocationChanged += () => setControlLocation();
            this.panel.EvSizeChanged += () => setControlSize();
            this.panel.EvDpiChanged += () => {
                setControlLocation();
                setControlSize();
            };
            this.setCoordLocation();
            this.setControlSize();
        }

        private void setCoordLocation()
        {
            if (isFixing) return;
            isFixing = true;
            panel.Location = new Point(
                Nztk.RoundI(coord.X * dpiScale),
                Nztk.RoundI(coord.Y * dpiScale));
            isFixing = false;
        }

        private void setCoordSize()
        {
            if (isFixing) return;
            isFixing = true;
            panel.Size = new Size(
                Nztk.RoundI(coord.Width * dpiScale),
                Nztk.RoundI(coord.Height * dpiScale));
            isFixing = false;
        }

        private void setControlLocation()
        {
            if (isFixing) return;
            if (dpiScale <= 0) return;
            isFixing = true;
            coord.Location = new PointF(panel.Location.X / dpiScale, panel.Location.Y / dpiScale);
            isFixing = false;
        }

        private void setControlSize()
        {
            if (isFixing) return;
            if (dpiScale <= 0) return;
            isFixing = true;
            coord.Size = new SizeF(panel.Width / dpiScale, panel.Height / dpiScale);
            isFixing = false;
        }
    }

}
