/*
 * Packs a wheel event for widgets: the canvas, the camera, the modifier keys, the wheel delta, and
 * the pointer location in device pixels plus its canvas-pixel form converted by the camera at
 * construction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

internal class CanvasWidgetWheelEventArgs
{
    public readonly ICanvas? Canvas;
    public readonly ICanvasBoardCamera Camera;
    public readonly Point DevicePx;
    public readonly Point CanvasPx;
    public readonly Keys ModifierKeys;
    public readonly int Delta;

    public CanvasWidgetWheelEventArgs(ICanvas? canvas, ICanvasBoardCamera camera, Point location, Keys modifierKeys, int delta)
    {
        Canvas = canvas;
        Camera = camera;
        ModifierKeys = modifierKeys;
        DevicePx = location;
        CanvasPx = camera.DevicePxToCanvasPx(location);
        // The delta is stored as given, with no scaling or sign change.
        Delta = delta;
    }
}
