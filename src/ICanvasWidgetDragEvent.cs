/*
 * Handles one mouse button's drag. ICanvasWidgetOperation holds separate left, right and middle
 * instances, and each receives CanvasWidgetDragEventArgs.
 */
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor;

internal interface ICanvasWidgetDragEvent {
    void DragStart(CanvasWidgetDragEventArgs e);
    void DragMove(CanvasWidgetDragEventArgs e);
    void DragEnd(CanvasWidgetDragEventArgs e);
    void DragCancel(CanvasWidgetDragEventArgs e);
    void Tick(CanvasWidgetDragEventArgs e, float delta);
}
