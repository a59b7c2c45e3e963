namespace SpriteEditor;

/// <summary>
/// 編集工程の中でキャンバスが保持しているレイヤーセレクタ
/// </summary>
internal interface ILayerSelector {
    //--------Event handler--------
    event Action<int> EvRootAdded;
    event Action<int> EvRootRemoved;
    /// <summary>
    /// Passes the hash of the new current root.
    /// </summary>
    event Action<int> EvCurrentRootChanged;

    /// <summary>
    /// カレントレイヤが切り替わった際に呼ばれる
    /// </summary>
    /// <remarks>
    /// シグネチャ：引数【遷移前カレントレイヤのハッシュ値, 遷移後カレントレイヤのハッシュ値】
    /// </remarks>
    event Action<int, int> EvCurrentLayerChanged;
    /// <summary>
    /// チェック済みレイヤが変化したときに呼ばれる
    /// </summary>
    event Action<int, IReadOnlySet<int>> EvCheckedLayersChanged;

    /// <summary>
    /// アクティブなルートを取得する
    /// </summary>
    LayerSelectorActual CurrentRoot { get; }

    /// <summary>
    /// 指定ルートのセレクタを取得する
    /// </summary>
    LayerSelectorActual GetRoot(int rootHash);

    /// <summary>
    /// アクティブなルートを変更する
    /// </summary>
    void SetCurrentRoot(int rootHash);
}
