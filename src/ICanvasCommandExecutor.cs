namespace SpriteEditor;

/// <summary>
/// コマンド実行インターフェイス
/// </summary>
internal interface ICanvasCommandExecutor {
    /// <summary>
    /// コマンドの実行の要求
    /// </summary>
    /// <param name="cmd">コマンド</param>
    void Do(ICanvasCommand cmd);
    /// <summary>
    /// コマンド列実行の要求
    /// </summary>
    /// <param name="cmds">コマンド列</param>
    void DoRange(ICanvasCommand[] cmds);
}
