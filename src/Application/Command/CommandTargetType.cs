namespace SpriteEditor.Application.Command;

/// <summary>
/// EditorCommandが動作する対象
/// </summary>
internal enum CommandTargetType {
    /// <summary>
    /// ニュートラル
    /// </summary>
    Neutral,
    /// <summary>
    /// パレット
    /// </summary>
    Palette,
    /// <summary>
    /// レイヤ
    /// </summary>
    Layer,
    /// <summary>
    /// フレーム
    /// </summary>
    Frame,
    /// <summary>
    /// スプライト
    /// </summary>
    Sprite,
}
