namespace SpriteEditor;

/// <summary>
/// Where a dragged canvas tab lands on a group: Into the group's tab list, beside it (Left, Right,
/// Top, Bottom, which splits the group), or at an outer edge of the whole container (Out*).
/// </summary>
internal enum CanvasEditTabMoveDirection {
    None,
    Into,
    Left,
    Right,
    Top,
    Bottom,
    OutLeft,
    OutRight,
    OutTop,
    OutBottom,
}
