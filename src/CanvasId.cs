namespace SpriteEditor;

/// <summary>
/// Identifies an open canvas; CanvasCollection draws it at random when the canvas is registered.
/// </summary>
internal readonly record struct CanvasId(int Value)
{
    /// <summary>
    /// The id of a canvas that is not registered.
    /// </summary>
    public static readonly CanvasId Empty = new CanvasId(-1);

    public bool IsRegistered => Value >= 0;
}
