using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Integer rectangle that raises events when its location or size changes; the integer twin of
/// RectangleCoordinate. The events fire only when the value actually changes.
/// </summary>
internal class CoordRegion
{
    public event Action EvLocationChanged = () => { };
    public event Action EvSizeChanged = () => { };

    private Point location;
    private Size size;

    public Rectangle Rect
    {
        get => new Rectangle(location, size);
        set
        {
            setLocation(value.Location);
            setSize(value.Size);
        }
    }
    public Point Location { get => location; set => setLocation(value); }
    public Size Size { get => size; set => setSize(value); }
    public int X { get => location.X; set => setLocation(new Point(value, location.Y)); }
    public int Y { get => location.Y; set => setLocation(new Point(location.X, value)); }
    public int Width { get => size.Width; set => setSize(new Size(value, size.Height)); }
    public int Height { get => size.Height; set => setSize(new Size(size.Width, value)); }
    public int Right => location.X + size.Width;
    public int Bottom => location.Y + size.Height;

    private void setLocation(Point value)
    {
        if (value != location)
        {
            location = value;
            EvLocationChanged();
        }
    }

    private void setSize(Size value)
    {
        if (value != size)
        {
            size = value;
            EvSizeChanged();
        }
    }
}
