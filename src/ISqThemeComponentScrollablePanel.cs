namespace SpriteEditor;

/// <summary>
/// ScrollableなCustomControl
/// </summary>
internal interface ISqThemeComponentScrollablePanel {
    /// <summary>
    /// ボディのスタイル
    /// </summary>
    SqStylePlainBox Body { get; }
    /// <summary>
    /// スクロールバー
    /// </summary>
    SqThemeComponentScrollBar ScrollBar { get; }
}
