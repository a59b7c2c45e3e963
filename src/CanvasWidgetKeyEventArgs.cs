/*
 * Bundles the canvas, which may be null, the camera and the editor key event handed to a widget's
 * key handler.
 */
using SpriteEditor.DataTransferObject;

namespace SpriteEditor;

internal class CanvasWidgetKeyEventArgs
{
    public readonly ICanvas? Canvas;
    public readonly ICanvasBoardCamera Camera;
    public readonly EditorKeyEventArgs Keys;

    public CanvasWidgetKeyEventArgs(ICanvas? canvas, ICanvasBoardCamera camera, EditorKeyEventArgs keys)
    {
        Canvas = canvas;
        Camera = camera;
        Keys = keys;
    }
}
