namespace SpriteEditor;

/// <summary>
/// 描画に使用する色の種類
/// </summary>
internal enum TargetColorType {
    /// <summary>
    /// Palette slot used for drawing; None means neither colour.
    /// </summary>
    None,
    MainColor,
    SubColor,
}
