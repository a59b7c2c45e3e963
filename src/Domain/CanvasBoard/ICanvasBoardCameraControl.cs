
/*
 * Canvas board camera contract: a canvas slot is set or removed, Tick advances by delta, and
 * EvUpdated signals updates.
 */
namespace SpriteEditor.Domain.CanvasBoard;

/// <summary>
/// キャンバスボードのカメラ操作
/// </summary>
internal interface ICanvasBoardCameraControl {
    event Action EvUpdated;

    CanvasBoardCameraControlData Data { get; }
    void SetCanvasSlot(ReadOnlyCanvasSlot slot);
    void RemoveCanvasSlot();
    void Tick(float delta);
}
