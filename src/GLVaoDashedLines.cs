namespace SpriteEditor;

/// <summary>
/// Separate segments from point pairs (BeginMode.Lines). Location 1 holds the dash phase: the
/// distance along the segment plus dashShift, in units of dashLength. Each segment starts its
/// pattern afresh.
/// </summary>
internal class GLVaoDashedLines : GLVao
{
    public GLVaoDashedLines() : base(1)
    {
    }

    public void SetData(GLPaintTargetInfo target, PointF[] points, PointF location, float dashLength, float dashShift)
    {
        SetTarget(target);
        // An odd last point has no partner and is left out.
        int count = points.Length / 2 * 2;
        var vertices = new float[count * 4];
        for (int i = 0; i < count; i += 2)
        {
            var p1 = points[i];
            var p2 = points[i + 1];
            float dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            float length = (float)Math.Sqrt(dx * dx + dy * dy);
            setVertex(vertices, i, p1, location, dashShift / dashLength);
            setVertex(vertices, i + 1, p2, location, (length + dashShift) / dashLength);
        }
        SetBuffers(vertices, SequentialIndices(count));
    }

    private void setVertex(float[] vertices, int index, PointF pt, PointF location, float phase)
    {
        vertices[index * 4] = X(pt.X + location.X);
        vertices[index * 4 + 1] = Y(pt.Y + location.Y);
        vertices[index * 4 + 3] = phase;
    }
}
