/*
 * Snapshot handed to idle move handlers, with the pointer in device pixels, its canvas pixel
 * computed once through the camera, the modifier keys and the shared cursor the handler may set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor.Domain.CanvasBoard;

internal class CanvasWidgetIdleMoveEventArgs
{
    public readonly ICanvas? Canvas;
    public readonly ICanvasBoardCamera Camera;
    public readonly CanvasBoardOperationDataCursor Cursor;
    public readonly Point DevicePx;
    public readonly Point CanvasPx;
    public readonly Keys ModifierKeys;

    public CanvasWidgetIdleMoveEventArgs(ICanvas? canvas, ICanvasBoardCamera camera, CanvasBoardOperationDataCursor cursor, Point location, Keys modifierKeys)
    {
        Canvas = canvas;
        Camera = camera;
        Cursor = cursor;
        DevicePx = location;
        CanvasPx = camera.DevicePxToCanvasPx(location);
        ModifierKeys = modifierKeys;
    }
}
