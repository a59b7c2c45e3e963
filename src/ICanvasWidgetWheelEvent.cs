/*
 * Wheel handler, exposed through ICanvasWidgetOperation.WheelEvent.
 */
namespace SpriteEditor;

internal interface ICanvasWidgetWheelEvent {
    void Wheel(CanvasWidgetWheelEventArgs e);
}
