using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Collects a dirty area: each Add grows Rect to the union with the given rectangle. An empty Rect
/// means nothing was added since the last Clear.
/// </summary>
internal class UpdatedRect
{
    public Rectangle Rect { get; private set; } = Rectangle.Empty;

    public void Add(Rectangle rect)
    {
        // The empty start must not pull the union to the origin.
        Rect = Rect.IsEmpty ? rect : Rectangle.Union(Rect, rect);
    }

    public void Set(Rectangle rect)
    {
        Rect = rect;
    }

    public void Clear()
    {
        Rect = Rectangle.Empty;
    }
}
