using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Integer rectangle that raises an event when its size changes; the integer twin of
/// RectangleCoordinate. The event fires only when the size actually changes.
/// </summary>
internal class CoordRegion
{
    public event Action EvSizeChanged = () => { };

    private Point location;
    private Size size;

    public Rectangle Rect
    {
        get => new Rectangle(location, size);
        set
        {
            location = value.Location;
            setSize(value.Size);
        }
    }
    public Point Location { get => location; set => location = value; }
    public Size Size { get => size; set => setSize(value); }
    public int X => location.X;
    public int Y => location.Y;
    public int Width { get => size.Width; set => setSize(new Size(value, size.Height)); }
    public int Height { get => size.Height; set => setSize(new Size(size.Width, value)); }

    private void setSize(Size value)
    {
        if (value != size)
        {
            size = value;
            EvSizeChanged();
        }
    }
}
