namespace SpriteEditor;

/// <summary>
/// レイヤーの合成モード
/// </summary>
internal enum BlendMode
{
    Normal,
    Multiply,
}
