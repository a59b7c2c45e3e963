namespace SpriteEditor;

/// <summary>
/// The four sides of an area. Left and Top are the negative sides (position 0), Right and Bottom
/// the positive ones (position 1).
/// </summary>
internal enum Directions
{
    Left,
    Top,
    Right,
    Bottom,
}

/// <summary>
/// Helpers over Directions: the opposite side and the two sides across it.
/// </summary>
internal static class Direction
{
    /// <summary>
    /// The opposite side: Left gives Right, Top gives Bottom.
    /// </summary>
    public static Directions Backward(Directions dir)
    {
        return dir switch
        {
            Directions.Left => Directions.Right,
            Directions.Top => Directions.Bottom,
            Directions.Right => Directions.Left,
            _ => Directions.Top,
        };
    }

    /// <summary>
    /// The negative side of the crossing axis: Top for Left and Right, Left for Top and Bottom.
    /// </summary>
    public static Directions SideNegative(Directions dir)
    {
        return IsHorizontal(dir) ? Directions.Top : Directions.Left;
    }

    /// <summary>
    /// The positive side of the crossing axis: Bottom for Left and Right, Right for Top and Bottom.
    /// </summary>
    public static Directions SidePositive(Directions dir)
    {
        return IsHorizontal(dir) ? Directions.Bottom : Directions.Right;
    }

    public static bool IsPositive(Directions dir)
    {
        return dir == Directions.Right || dir == Directions.Bottom;
    }

    public static bool IsNegative(Directions dir)
    {
        return dir == Directions.Left || dir == Directions.Top;
    }

    private static bool IsHorizontal(Directions dir)
    {
        return dir == Directions.Left || dir == Directions.Right;
    }
}
