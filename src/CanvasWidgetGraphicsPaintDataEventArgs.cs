/*
 * Carries the slot and camera a paint data object is bound to. Canvas reads the slot on each
 * access, so it follows the slot's current canvas.
 */
namespace SpriteEditor;

internal class CanvasWidgetGraphicsPaintDataEventArgs
{
    public readonly ReadOnlyCanvasSlot Slot;
    public readonly ICanvasBoardCamera Camera;

    public ICanvas? Canvas => Slot.Canvas;

    public CanvasWidgetGraphicsPaintDataEventArgs(ReadOnlyCanvasSlot slot, ICanvasBoardCamera camera)
    {
        Slot = slot;
        Camera = camera;
    }
}
