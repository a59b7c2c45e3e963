/*
 * Folder layers combine actual and parent layers, adding FolderState to ActualState and
 * ParentState.
 */
using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// フォルダレイヤのインターフェイス
/// </summary>
internal interface ICanvasLayerFolder : ICanvasLayerActual, ICanvasLayer, IDisposable, ICanvasLayerParent {
    LayerFacadeStateFolder FolderState { get; }
}
