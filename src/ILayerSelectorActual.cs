namespace SpriteEditor;

/// <summary>
/// 実体を持つルートの状態を管理するセレクタ
/// </summary>
internal interface ILayerSelectorActual {
    /// <summary>
    /// ルートのハッシュ値
    /// </summary>
    int Hash { get; }
    /// <summary>
    /// アクティブなレイヤのハッシュ値
    /// </summary>
    int CurrentLayer { get; }
    /// <summary>
    /// チェック済みレイヤのハッシュ値の集合
    /// </summary>
    IReadOnlySet<int> CheckedLayers { get; }

    /// <summary>
    /// アクティブなレイヤを変更する
    /// </summary>
    void SetCurrentLayer(int layerHash);

    /// <summary>
    /// チェック済みレイヤを一括で設定する
    /// </summary>
    void SetCheckedLayers(HashSet<int> layerHashes);
    /// <summary>
    /// Same as the set overload, but for callers that hold an array; duplicate hashes add nothing.
    /// </summary>
    void SetCheckedLayers(int[] layerHashes);

    /// <summary>
    /// チェック済みレイヤの状態をクリアする
    /// </summary>
    void ClearCheckedLayers();

    /// <summary>
    /// チェック済みフォルダの内側を除いたチェック済みレイヤのハッシュのコピーを取得する
    /// </summary>
    int[] GetCheckedLayerHashesExceptInsideCheckedFolders(bool includingCurrent);

    /// <summary>
    /// チェック済みフォルダの内側を含めたチェック済みレイヤのハッシュのコピーを取得する
    /// </summary>
    int[] GetCheckedLayerHashesIncludingInCheckedFolders(bool includingCurrent);

    /// <summary>
    /// 有効状態のマーキーが貼り付けられたレイヤーが存在するかどうか
    /// </summary>
    bool HasMarqueeAttachedLayer();

    /// <summary>
    /// 有効状態のマーキーが貼り付けられたレイヤーのハッシュのコピーを取得する
    /// </summary>
    int[] GetMarqueeAttachedLayers();
}
