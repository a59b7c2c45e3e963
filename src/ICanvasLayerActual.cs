/*
 * Adds ActualState to ICanvasLayer; both paper and folder layers extend this interface.
 */
using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// 実体を持つ状態のレイヤのインターフェイス
/// </summary>
internal interface ICanvasLayerActual : ICanvasLayer, IDisposable {
    LayerFacadeStateActual ActualState { get; }
}
