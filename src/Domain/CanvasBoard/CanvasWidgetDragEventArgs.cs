/*
 * Snapshot handed to widget drag handlers: canvas, camera, shared cursor, both drag trackers, and
 * the pointer in device pixels plus canvas pixels converted once through the camera at
 * construction. The helper properties decode modifier flags and report the canvas bounds and
 * whether the current layer accepts drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor.Domain.CanvasBoard;

internal class CanvasWidgetDragEventArgs
{
    public readonly ICanvas? Canvas;
    public readonly ICanvasBoardCamera Camera;
    public readonly CanvasBoardOperationDataCursor Cursor;
    public readonly DragAndDrop DeviceDrag;
    public readonly DragAndDrop CanvasDrag;
    public readonly Point DevicePx;
    public readonly Point CanvasPx;
    public readonly Keys ModifierKeys;

    public CanvasWidgetDragEventArgs(
        ICanvas? canvas,
        ICanvasBoardCamera camera,
        CanvasBoardOperationDataCursor cursor,
        DragAndDrop deviceDrag,
        DragAndDrop canvasDrag,
        Point location,
        Keys modifierKeys)
    {
        Canvas = canvas;
        Camera = camera;
        Cursor = cursor;
        DeviceDrag = deviceDrag;
        CanvasDrag = canvasDrag;
        DevicePx = location;
        CanvasPx = camera.DevicePxToCanvasPx(location);
        ModifierKeys = modifierKeys;
    }

    public bool IsShiftPressed => (ModifierKeys & Keys.Shift) == Keys.Shift;
    public bool IsCtrlPressed => (ModifierKeys & Keys.Control) == Keys.Control;
    public bool IsAltPressed => (ModifierKeys & Keys.Alt) == Keys.Alt;
    /// <summary>
    /// Empty rectangle when no canvas is set, since Canvas?.Size is then null.
    /// </summary>
    public Rectangle CanvasRect => Canvas?.Size is not null ? new(Point.Empty, Canvas.Size) : new();
    /// <summary>
    /// False without a canvas or a current root; otherwise the layer info of the root's current
    /// layer decides.
    /// </summary>
    public bool IsDrawable => Canvas is not null && Canvas.LayerSelector.CurrentRoot is not null && Canvas.Layers.GetLayerInfoDrawable(Canvas.LayerSelector.CurrentRoot.CurrentLayer);
}
