namespace SpriteEditor;

/// <summary>
/// 現在実装されていないパレットのツールの種類
/// </summary>
internal enum oldPaletteToolType {
    /// <summary>
    /// パレット落書きツール
    /// </summary>
    Cursor,
    /// <summary>
    /// 選択状態のマーキーで範囲選択してその範囲をスライドさせるツール
    /// </summary>
    MarqueeSlide,
    /// <summary>
    /// 選択状態のマーキーで範囲選択してその範囲を浮かせるツール
    /// </summary>
    MarqueeFloat,
}
