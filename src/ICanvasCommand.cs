namespace SpriteEditor;

/// <summary>
/// キャンバス操作コマンド
/// </summary>
internal interface ICanvasCommand : IDisposable {
    /// <summary>
    /// コマンドの変化の取得とコンポジット処理の要求
    /// </summary>
    bool Init(ICanvasCommand prev);
    /// <summary>
    /// コマンドを実行する
    /// </summary>
    void Do();
    /// <summary>
    /// 操作を巻き戻す
    /// </summary>
    void Undo();
    /// <summary>
    /// 操作をやり直す
    /// </summary>
    void Redo();
}
