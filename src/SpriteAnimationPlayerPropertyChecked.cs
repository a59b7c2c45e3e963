namespace SpriteEditor
{
    /// <summary>
    /// Checked states of the sprite animation player; none of its buttons can be checked.
    /// </summary>
    internal struct SpriteAnimationPlayerPropertyChecked
    {
    }
}
