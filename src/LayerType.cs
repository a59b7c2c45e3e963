namespace SpriteEditor;

/// <summary>
/// 実行時レイヤ種別
/// </summary>
internal enum LayerType {
    /// <summary>
    /// None is 255, outside the 0 to 2 range of real types, so it can never clash with them.
    /// </summary>
    None = 255,

    /// <summary>
    /// ルート・コレクション
    /// </summary>
    Root = 0,
    /// <summary>
    /// 絵レイヤ 子要素はありません
    /// </summary>
    Paper = 1,
    /// <summary>
    /// フォルダ・グループ 子要素があります
    /// </summary>
    Folder = 2,
}
