using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// 編集工程の中でキャンバスが保持しているレイヤー集合
/// </summary>
internal interface ILayerCollection {
    //--------Event handler--------
    event Action EvRefreshed;
    /// <summary>
    /// Arguments are the root ID and the rectangle that was rebuilt, so only that area has to be
    /// redrawn.
    /// </summary>
    event Action<int, Rectangle> EvRootRefreshed;
    event Action<int> EvRootAdded;
    event Action<int> EvRootRemoved;
    /// <summary>
    /// Arguments are the layer ID and the address it was placed at.
    /// </summary>
    event Action<int, LayerAddress> EvLayerInserted;
    event Action<int, LayerAddress> EvLayerRemoved;
    /// <summary>
    /// The address passed is the layer's new position.
    /// </summary>
    event Action<int, LayerAddress> EvLayerMoved;
    /// <summary>
    /// Property-change events pass the layer ID together with the new value.
    /// </summary>
    event EventLayerID<string> EvLayerNameChanged;
    event EventLayerID<bool> EvLayerVisibleChanged;
    event EventLayerID<float> EvLayerAlphaChanged;
    event EventLayerID<BlendMode> EvLayerBlendModeChanged;
    event EventLayerID<bool> EvLayerIsClippingChanged;
    event EventLayerID<bool> EvFolderIsOpenChanged;
    event EventLayerID<bool> EvPaperIsTransparentLockedChanged;

    /// <summary>
    /// ルートレイヤの登録
    /// </summary>
    /// <param name="root">ルートレイヤ</param>
    void AddRoot(ICanvasLayerRoot root);
    /// <summary>
    /// レイヤーを追加する
    /// </summary>
    void Add(int parentLayerID, ICanvasLayerActual layer);
    /// <summary>
    /// レイヤーを挿入する
    /// </summary>
    void Insert(int parentLayerID, int index, ICanvasLayerActual layer);
    /// <summary>
    /// レイヤーを削除する
    /// </summary>
    /// <param name="layerID">指定レイヤー</param>
    void Remove(int layerID);
    /// <summary>
    /// レイヤーを移動する
    /// </summary>
    void Move(int layerID, int parentLayerID, int index);
    /// <summary>
    /// Passes each edge offset to every layer so that all layers keep the canvas size.
    /// </summary>
    void Resize(int left, int top, int right, int bottom);

    /// <summary>
    /// すべてのレイヤーのIDを返す
    /// </summary>
    int[] GetAllLayerIDs();
    /// <summary>
    /// すべてのルートレイヤのIDを返す
    /// </summary>
    int[] GetAllRootIDs();
    /// <summary>
    /// ルートに属するレイヤーのIDを返す
    /// </summary>
    /// <remarks>
    /// ZIndexでのソート済みの状態で返ってくる
    /// ビルド用なのでルート自体のIDは含まれていない
    /// </remarks>
    int[] GetLayerIDs(int rootID);
    /// <summary>
    /// ルートから一覧に表示されるレイヤーを返す(子要素を持たない 葉ノードの)
    /// </summary>
    /// <remarks>
    /// GetLayerIDsとの違いは、Actualに限定することとパレットの非表示ビットを分析することの二つ
    /// </remarks>
    int[] GetLayerIDsShownOnList(int rootID);

    /// <summary>
    /// 指定レイヤーの子要素のIDを返す
    /// </summary>
    /// <remarks>
    /// 指定レイヤーのIndex順に返す
    /// </remarks>
    /// <param name="parentID">指定レイヤー</param>
    int[] GetLayerChildrenIDs(int parentID);
    /// <summary>
    /// 指定のIDからレイヤーを取得
    /// </summary>
    ICanvasLayer GetLayer(int layerID);
    /// <summary>
    /// 指定のIDからルートレイヤを取得
    /// </summary>
    ICanvasLayerRoot GetRootLayer(int rootID);
    /// <summary>
    /// 指定のIDから絵レイヤを取得
    /// </summary>
    ICanvasLayerPaper GetPaperLayer(int layerID);
    /// <summary>
    /// 指定のIDからフォルダレイヤを取得
    /// </summary>
    ICanvasLayerFolder GetFolderLayer(int layerID);
    /// <summary>
    /// 絵・フォルダレイヤをActualとして指定のIDから取得
    /// </summary>
    ICanvasLayerActual GetActualLayer(int layerID);

    /// <summary>
    /// レイヤーの所属を確認する
    /// </summary>
    bool ContainsLayer(ICanvasLayer layer);
    /// <summary>
    /// レイヤーの所属を確認する
    /// </summary>
    bool ContainsLayer(int layerID);
    /// <summary>
    /// レイヤーの所属を確認する
    /// </summary>
    /// <remarks>
    /// 絵・フォルダレイヤだけ認める
    /// ルートだけ認めない
    /// </remarks>
    bool ContainsActualLayer(int layerID);
    /// <summary>
    /// レイヤーの所属を確認する
    /// </summary>
    bool ContainsRootLayer(int rootId);
    /// <summary>
    /// レイヤーの所属を確認する
    /// </summary>
    /// <remarks>
    /// 絵レイヤだけ認める
    /// ルート・フォルダだけ認めない
    /// </remarks>
    bool ContainsPaperLayer(int layerID);
    /// <summary>
    /// アドレスを記録した情報を返す
    /// </summary>
    LayerAddress GetLayerInfoAddress(int layerID);
    /// <summary>
    /// 親レイヤーのIDを返す
    /// </summary>
    int GetLayerInfoParentID(int layerID);
    /// <summary>
    /// ルートレイヤのIDを返す
    /// </summary>
    int GetLayerInfoRootID(int layerID);
    /// <summary>
    /// 先祖レイヤーのIDを返す
    /// </summary>
    int[] GetLayerInfoForebearIDs(int layerID);

    /// <summary>
    /// テクスチャを返す
    /// </summary>
    IReadOnlyGLTexture32 GetViewTexture(int rootID);
}
