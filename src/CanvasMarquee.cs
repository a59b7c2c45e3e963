namespace SpriteEditor;

/// <summary>
/// The canvas selection: an 8-bit mask (non-zero = selected) placed at Location. Enabled while a
/// mask is set. The marquee keeps its own copy of every mask it is given.
/// </summary>
internal class CanvasMarquee : IDisposable
{
    public event Action EvEnabledChanged = () => { };
    public event Action EvBorderUpdated = () => { };
    public event Action EvTranslated = () => { };

    private GLTexture8? mask;
    private byte[] maskPixels = Array.Empty<byte>();

    public IReadOnlyGLTexture8? Mask => mask;

    public Point Location { get; private set; }

    public bool Enabled => mask != null;

    public Size Size => mask?.Size ?? Size.Empty;

    /// <summary>
    /// The mask rectangle in canvas coordinates; empty when disabled.
    /// </summary>
    public Rectangle Bounds => mask != null ? new Rectangle(Location, mask.Size) : Rectangle.Empty;

    /// <summary>
    /// Outline of the selected pixels, relative to Location.
    /// </summary>
    public MarqueeBorder Border { get; private set; } = new MarqueeBorder();

    public void Dispose()
    {
        mask?.Dispose();
        mask = null;
    }

    /// <summary>
    /// Sets a copy of newMask at location, or disables the marquee when newMask is null.
    /// </summary>
    public void SetMask(IReadOnlyGLTexture8? newMask, Point location)
    {
        bool wasEnabled = Enabled;
        mask?.Dispose();
        mask = newMask?.Clone();
        maskPixels = mask != null ? mask.ToByteArray(true) : Array.Empty<byte>();
        Location = location;
        Border = mask != null ? createBorder(maskPixels, mask.Width, mask.Height) : new MarqueeBorder();

        if (wasEnabled != Enabled)
            EvEnabledChanged();
        EvBorderUpdated();
    }

    public void SetLocation(Point location)
    {
        if (Location == location) return;
        Location = location;
        EvTranslated();
    }

    /// <summary>
    /// Whether the canvas pixel pt is selected.
    /// </summary>
    public bool Contains(Point pt)
    {
        if (mask == null) return false;
        int x = pt.X - Location.X;
        int y = pt.Y - Location.Y;
        if (x < 0 || y < 0 || x >= mask.Width || y >= mask.Height) return false;
        return maskPixels[x + y * mask.Width] != 0;
    }

    /// <summary>
    /// Traces the edges between selected and unselected pixels into closed loops, clockwise around
    /// the selection, keeping only the corners where the direction turns. A corner is stored as
    /// the pixel it belongs to, flagged when it lies on that pixel's right or bottom side.
    /// </summary>
    private static MarqueeBorder createBorder(byte[] pixels, int width, int height)
    {
        bool inside(int x, int y) => x >= 0 && y >= 0 && x < width && y < height && pixels[x + y * width] != 0;

        // Directed edges between pixel corners, keyed by their start corner.
        var edges = new Dictionary<Point, List<Point>>();
        void addEdge(Point a, Point b)
        {
            if (!edges.TryGetValue(a, out var list))
                edges[a] = list = new List<Point>();
            list.Add(b);
        }

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (!inside(x, y)) continue;
                if (!inside(x, y - 1)) addEdge(new Point(x, y), new Point(x + 1, y));
                if (!inside(x + 1, y)) addEdge(new Point(x + 1, y), new Point(x + 1, y + 1));
                if (!inside(x, y + 1)) addEdge(new Point(x + 1, y + 1), new Point(x, y + 1));
                if (!inside(x - 1, y)) addEdge(new Point(x, y + 1), new Point(x, y));
            }
        }

        var blocks = new List<MarqueeBorderBlock>();
        while (edges.Count > 0)
        {
            var start = edges.Keys.First();
            var loop = new List<Point>();
            var current = start;
            while (edges.TryGetValue(current, out var nexts))
            {
                loop.Add(current);
                var next = nexts[nexts.Count - 1];
                nexts.RemoveAt(nexts.Count - 1);
                if (nexts.Count == 0) edges.Remove(current);
                current = next;
            }

            var points = new List<MarqueeBorderPoint>();
            for (int i = 0; i < loop.Count; i++)
            {
                var prev = loop[(i + loop.Count - 1) % loop.Count];
                var cur = loop[i];
                var next = loop[(i + 1) % loop.Count];
                // Corners on a straight run are dropped.
                if ((cur.X - prev.X == next.X - cur.X) && (cur.Y - prev.Y == next.Y - cur.Y)) continue;

                bool isRight = !inside(cur.X, cur.Y - 1) && !inside(cur.X, cur.Y);
                bool isBottom = !inside(cur.X - 1, cur.Y) && !inside(cur.X, cur.Y);
                var pt = new Point(isRight ? cur.X - 1 : cur.X, isBottom ? cur.Y - 1 : cur.Y);
                points.Add(new MarqueeBorderPoint(pt, isRight, isBottom));
            }
            // The border is drawn as a line strip, so the loop ends where it began.
            if (points.Count > 0)
            {
                points.Add(points[0]);
                blocks.Add(new MarqueeBorderBlock(points.ToArray()));
            }
        }
        return new MarqueeBorder(blocks.ToArray());
    }
}
