using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// A rectangle used as a base for painting: the other rectangles and points are given relative to
/// it. Rect(2, 1, -4, -2) insets by 2 left and right and 1 top and bottom; Rect(r) moves r by the
/// base location.
/// </summary>
internal readonly struct BasedRectangle
{
    public int X { get; }
    public int Y { get; }
    public int Width { get; }
    public int Height { get; }

    public BasedRectangle(int x, int y, int width, int height)
    {
        X = x;
        Y = y;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// A base point without size, for offsetting other rectangles.
    /// </summary>
    public BasedRectangle(int x, int y) : this(x, y, 0, 0)
    {
    }

    public BasedRectangle(Rectangle rect) : this(rect.X, rect.Y, rect.Width, rect.Height)
    {
    }

    public BasedRectangle(Point location, Size size) : this(location.X, location.Y, size.Width, size.Height)
    {
    }

    public Rectangle Rect()
    {
        return new Rectangle(X, Y, Width, Height);
    }

    /// <summary>
    /// Moves the edges: x and y shift the left-top corner, width and height are added to the size.
    /// </summary>
    public Rectangle Rect(int x, int y, int width, int height)
    {
        return new Rectangle(X + x, Y + y, Width + width, Height + height);
    }

    /// <summary>
    /// The given rectangle, placed relative to this base's left-top corner.
    /// </summary>
    public Rectangle Rect(Rectangle rect)
    {
        return new Rectangle(X + rect.X, Y + rect.Y, rect.Width, rect.Height);
    }

    public BasedRectangle BasedRect(int x, int y, int width, int height)
    {
        return new BasedRectangle(X + x, Y + y, Width + width, Height + height);
    }

    public Point LeftTop(int x = 0, int y = 0)
    {
        return new Point(X + x, Y + y);
    }

    /// <summary>
    /// The left-bottom corner (Y + Height, one past the last row) moved by x and y.
    /// </summary>
    public Point LeftBottom(int x = 0, int y = 0)
    {
        return new Point(X + x, Y + Height + y);
    }
}
