using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// ルートレイヤのインターフェイス
/// </summary>
internal interface ICanvasLayerRoot : ICanvasLayerParent, ICanvasLayer, IDisposable {
    /// <summary>
    /// テクスチャが更新されたかどうか
    /// </summary>
    bool IsUpdated { get; }
    /// <summary>
    /// 最終更新時に変更された座標
    /// </summary>
    Rectangle UpdatedRect { get; }
}
