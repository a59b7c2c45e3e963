/*
 * Idle events for a widget: Move, plus Enter and Leave, which each also receive a reason value.
 */
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor;

internal interface ICanvasWidgetIdleEvent {
    void Move(CanvasWidgetIdleMoveEventArgs e);
    void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason);
    void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason);
}
