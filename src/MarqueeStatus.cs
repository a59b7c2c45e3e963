namespace SpriteEditor;

/// <summary>
/// A floating marquee holds lifted pixels that are not yet merged back.
/// </summary>
internal enum MarqueeStatus {
    /// <summary>
    /// 無効
    /// </summary>
    Disabled,
    /// <summary>
    /// 選択状態
    /// </summary>
    Selected,
    /// <summary>
    /// 浮遊状態
    /// </summary>
    Floating,
}
