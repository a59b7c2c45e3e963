namespace SpriteEditor;

/// <summary>
/// The frame of a rectangle, lineWidth thick and lying inside it, as four bars that do not
/// overlap (so a translucent colour blends evenly). A width of half the rectangle or more fills
/// it.
/// </summary>
internal class GLVaoRectangleFrame : GLVao
{
    public GLVaoRectangleFrame() : base()
    {
    }

    public void SetData(GLPaintTargetInfo target, Rectangle rect, float lineWidth)
    {
        SetTarget(target);
        float lw = Math.Max(0f, lineWidth);
        float left = rect.Left, top = rect.Top, right = rect.Right, bottom = rect.Bottom;
        float bandH = Math.Min(lw, rect.Height / 2f);
        float bandW = Math.Min(lw, rect.Width / 2f);

        var vertices = new List<float>();
        var indices = new List<uint>();
        void bar(float l, float t, float r, float b)
        {
            if (r <= l || b <= t) return;
            uint n = (uint)(vertices.Count / 3);
            vertices.AddRange(new[] { X(l), Y(t), 0f, X(r), Y(t), 0f, X(r), Y(b), 0f, X(l), Y(b), 0f });
            indices.AddRange(new[] { n, n + 1, n + 2, n + 2, n + 3, n });
        }
        // Top and bottom bars span the full width; the side bars fill the height between them.
        bar(left, top, right, top + bandH);
        bar(left, bottom - bandH, right, bottom);
        bar(left, top + bandH, left + bandW, bottom - bandH);
        bar(right - bandW, top + bandH, right, bottom - bandH);

        SetBuffers(vertices.ToArray(), indices.ToArray());
    }
}
