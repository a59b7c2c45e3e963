/*
 * Bundles the canvas, the camera and the cursor data passed to widgets when the idle state
 * changes.
 */
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor;

internal class CanvasWidgetIdleChangeEventArgs
{
    public readonly ICanvas? Canvas;
    public readonly ICanvasBoardCamera Camera;
    public readonly CanvasBoardOperationDataCursor Cursor;

    /// <summary>
    /// True only with a canvas, a current layer root, and a current layer that the canvas's layers
    /// report drawable. The checks short-circuit, so a null canvas or root yields false.
    /// </summary>
    public bool IsDrawable
    {
        get
        {
            return Canvas != null
                && Canvas.LayerSelector.CurrentRoot != null
                && Canvas.Layers.GetLayerInfoDrawable(Canvas.LayerSelector.CurrentRoot.CurrentLayer);
        }
    }

    public CanvasWidgetIdleChangeEventArgs(ICanvas? canvas, ICanvasBoardCamera camera, CanvasBoardOperationDataCursor cursor)
    {
        Canvas = canvas;
        Camera = camera;
        Cursor = cursor;
    }
}
