using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Tracks one pointer drag in integer coordinates; the integer twin of Common.DragAndDropF.
/// Location is the latest point, BeginLocation the press point, LastLocation the point before the
/// latest one. The values stay readable after End, until Reset.
/// </summary>
internal class DragAndDrop : IReadOnlyDragAndDrop
{
    private bool isDragging;
    private Point location;
    private Point beginLocation;
    private Point finishLocation;
    private Point lastLocation;

    public bool IsDragging => isDragging;
    public Point Location => location;
    public Point BeginLocation => beginLocation;
    public Point FinishLocation => finishLocation;
    public Point LastLocation => lastLocation;
    /// <summary>
    /// Step between the last two points. For example, last (10,5) and location (13,4) give
    /// (3,-1). It is zero right after Start.
    /// </summary>
    public Point LastMotion => new Point(location.X - lastLocation.X, location.Y - lastLocation.Y);

    public DragAndDrop()
    {
        Reset();
    }

    /// <summary>
    /// Clears every point and the dragging flag, as a new instance has them.
    /// </summary>
    public void Reset()
    {
        isDragging = false;
        location = Point.Empty;
        beginLocation = Point.Empty;
        finishLocation = Point.Empty;
        lastLocation = Point.Empty;
    }

    public void Start(Point location)
    {
        isDragging = true;
        this.location = location;
        beginLocation = location;
        finishLocation = location;
        lastLocation = location;
    }

    public void Update(Point location)
    {
        // Shift before overwriting, so LastMotion covers only this step.
        lastLocation = this.location;
        this.location = location;
        finishLocation = location;
    }

    public void End(Point location)
    {
        // End still records the final step, so LastMotion is valid on release.
        lastLocation = this.location;
        isDragging = false;
        this.location = location;
        finishLocation = location;
    }

    /// <summary>
    /// Normalizes the drag into a rectangle with non-negative size, whichever way the pointer
    /// went. Start (10,8) to (4,12) gives x 4, y 8, w 6, h 4.
    /// </summary>
    public Rectangle GetRect()
    {
        int x = Math.Min(beginLocation.X, location.X);
        int y = Math.Min(beginLocation.Y, location.Y);
        int w = Math.Abs(location.X - beginLocation.X);
        int h = Math.Abs(location.Y - beginLocation.Y);
        return new Rectangle(x, y, w, h);
    }

    /// <summary>
    /// Straight distance from the begin location to the current location; (0,0) to (3,4) gives 5.
    /// </summary>
    public float GetMagnitude()
    {
        float dx = location.X - beginLocation.X;
        float dy = location.Y - beginLocation.Y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    public override string ToString()
    {
        return
            $"isDragging:{isDragging}" +
            $" location:{location}" +
            $" begin:{beginLocation}" +
            $" finish:{finishLocation}" +
            $" last:{lastLocation}" +
            $" last_motion:{LastMotion}";
    }
}
