namespace SpriteEditor;

/// <summary>
/// キャンバスのアニメーションの種類
/// </summary>
internal enum CanvasAnimationType
{
    None,
    Frame,
    Sprite,
}
