namespace SpriteEditor;

/// <summary>
/// One connected line through the points (BeginMode.LineStrip). Location 1 holds the dash phase:
/// the distance travelled from the first point plus dashShift, in units of dashLength, so the
/// pattern runs on across the corners.
/// </summary>
internal class GLVaoDashedLineStrip : GLVao
{
    public GLVaoDashedLineStrip() : base(1)
    {
    }

    public void SetData(GLPaintTargetInfo target, PointF[] points, PointF location, float dashLength, float dashShift)
    {
        SetTarget(target);
        var vertices = new float[points.Length * 4];
        float distance = 0f;
        for (int i = 0; i < points.Length; i++)
        {
            if (i > 0)
            {
                float dx = points[i].X - points[i - 1].X, dy = points[i].Y - points[i - 1].Y;
                distance += (float)Math.Sqrt(dx * dx + dy * dy);
            }
            vertices[i * 4] = X(points[i].X + location.X);
            vertices[i * 4 + 1] = Y(points[i].Y + location.Y);
            vertices[i * 4 + 3] = (distance + dashShift) / dashLength;
        }
        SetBuffers(vertices, SequentialIndices(points.Length));
    }
}
