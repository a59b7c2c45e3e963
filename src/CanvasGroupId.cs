namespace SpriteEditor;

/// <summary>
/// Identifies a canvas edit group; CanvasGroupManager draws it at random when the group is created.
/// </summary>
internal readonly record struct CanvasGroupId(int Value)
{
    /// <summary>
    /// The id of a group that is not registered.
    /// </summary>
    public static readonly CanvasGroupId Empty = new CanvasGroupId(-1);

    public bool IsRegistered => Value >= 0;
}
