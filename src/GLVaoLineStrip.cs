namespace SpriteEditor;

/// <summary>
/// The points in order, each moved by location. The caller's draw mode decides how they join:
/// LineStrip, Lines (pairs) or TriangleStrip.
/// </summary>
internal class GLVaoLineStrip : GLVao
{
    public GLVaoLineStrip() : base()
    {
    }

    public void SetData(GLPaintTargetInfo target, PointF[] points, PointF location)
    {
        SetTarget(target);
        var vertices = new float[points.Length * 3];
        for (int i = 0; i < points.Length; i++)
        {
            vertices[i * 3] = X(points[i].X + location.X);
            vertices[i * 3 + 1] = Y(points[i].Y + location.Y);
        }
        SetBuffers(vertices, SequentialIndices(points.Length));
    }
}
