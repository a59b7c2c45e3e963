namespace SpriteEditor;

/// <summary>
/// Palette selection; Location is the first selected index and Mask and Colors are indexed from
/// there.
/// </summary>
internal interface IReadOnlyPaletteMarquee {
    /// <summary>
    /// 有効かどうか
    /// </summary>
    bool Enabled { get; }
    /// <summary>
    /// 浮遊状態かどうか
    /// </summary>
    bool IsFloating { get; }
    /// <summary>
    /// 先頭位置
    /// </summary>
    int Location { get; }
    /// <summary>
    /// 不透過状態の配列
    /// </summary>
    bool[] Mask { get; }
    /// <summary>
    /// 色の配列
    /// </summary>
    BrabeniaColor[] Colors { get; }
}
