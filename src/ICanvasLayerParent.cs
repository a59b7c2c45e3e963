/*
 * Adds ParentState; both folder and root layer interfaces build on it.
 */
using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// 親レイヤのインターフェイス
/// </summary>
internal interface ICanvasLayerParent : ICanvasLayer, IDisposable {
    LayerFacadeStateParent ParentState { get; }
}
