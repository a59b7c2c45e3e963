namespace SpriteEditor.Infrastructure;

/// <summary>
/// システムクリップボードに書き込んだデータの種類
/// </summary>
internal enum ClipboardContentType {
    /// <summary>
    /// その他
    /// </summary>
    Other,
    /// <summary>
    /// イメージ
    /// </summary>
    Image,
    /// <summary>
    /// 色リスト
    /// </summary>
    Colors,
    /// <summary>
    /// フレームリスト
    /// </summary>
    Frames,
    /// <summary>
    /// レイヤーリスト
    /// </summary>
    Layers,
    /// <summary>
    /// スプライトリスト
    /// </summary>
    Sprites,
}
