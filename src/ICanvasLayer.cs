using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// ビルド可能なレイヤのインターフェイス
/// </summary>
internal interface ICanvasLayer : IDisposable {
    /// <summary>
    /// ID
    /// </summary>
    int ID { get; set; }
    /// <summary>
    /// レイヤー種別
    /// </summary>
    LayerType LayerType { get; }
    /// <summary>
    /// ルート
    /// </summary>
    ICanvasLayerRoot Root { get; }
    /// <summary>
    /// 画像
    /// </summary>
    LayerFacadeImageManager Images { get; }
    /// <summary>
    /// ビルド可能かどうか
    /// </summary>
    bool IsDrawable { get; }
    /// <summary>
    /// ビルド時に表示されるかどうか
    /// </summary>
    bool IsShown { get; }

    /// <summary>
    /// ビルド
    /// </summary>
    void Refresh(CanvasLayerRefreshArgs args);
    /// <summary>
    /// コマンド状態のビルド
    /// </summary>
    void ComposeTemporaryImage(CanvasLayerTemporaryImageArgs args, bool useTxB);
    /// <summary>
    /// キャンバスのサイズ変更に対応する
    /// </summary>
    void Resize(int left, int top, int right, int bottom);
}
