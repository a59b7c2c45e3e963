namespace SpriteEditor;

/// <summary>
/// A segment of any width as a quad: the line from pt1 to pt2 widened by half the width to each
/// side. The ends are square and do not extend past the points.
/// </summary>
internal class GLVaoThickLine : GLVao
{
    public GLVaoThickLine() : base()
    {
    }

    public void SetData(GLPaintTargetInfo target, PointF pt1, PointF pt2, float width)
    {
        SetTarget(target);
        float dx = pt2.X - pt1.X;
        float dy = pt2.Y - pt1.Y;
        float length = (float)Math.Sqrt(dx * dx + dy * dy);
        // The normal, scaled to half the width. A zero-length line has no direction and no area.
        float nx = 0f, ny = 0f;
        if (length > 0f)
        {
            nx = -dy / length * width / 2f;
            ny = dx / length * width / 2f;
        }
        SetBuffers(new float[]
        {
            X(pt1.X + nx), Y(pt1.Y + ny), 0f,
            X(pt2.X + nx), Y(pt2.Y + ny), 0f,
            X(pt2.X - nx), Y(pt2.Y - ny), 0f,
            X(pt1.X - nx), Y(pt1.Y - ny), 0f,
        }, QuadIndices);
    }
}
