/*
 * Packs a pointer event for widget hit tests: the canvas, the camera, the modifier keys and the
 * pointer location, both in device pixels and in canvas pixels converted through the camera.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

internal class CanvasWidgetCollisionArgs
{
    public readonly ICanvas? Canvas;
    public readonly ICanvasBoardCamera Camera;
    public readonly Point DevicePx;
    public readonly Point CanvasPx;
    public readonly Keys ModifierKeys;

    public CanvasWidgetCollisionArgs(ICanvas? canvas, ICanvasBoardCamera camera, Point location, Keys modifierKeys)
    {
        Canvas = canvas;
        Camera = camera;
        ModifierKeys = modifierKeys;
        DevicePx = location;
        // Converted once, at construction, so CanvasPx reflects the camera as it was when the args
        // were built.
        CanvasPx = camera.DevicePxToCanvasPx(location);
    }

    /// <summary>
    /// Each test masks a single flag, so with Ctrl+Shift held both IsCtrlPressed and IsShiftPressed
    /// are true.
    /// </summary>
    public bool IsShiftPressed => (ModifierKeys & Keys.Shift) == Keys.Shift;

    public bool IsCtrlPressed => (ModifierKeys & Keys.Control) == Keys.Control;

    public bool IsAltPressed => (ModifierKeys & Keys.Alt) == Keys.Alt;
}
