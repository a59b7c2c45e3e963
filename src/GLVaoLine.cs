namespace SpriteEditor;

/// <summary>
/// One line segment between two points in target pixels, drawn with BeginMode.Lines.
/// </summary>
internal class GLVaoLine : GLVao
{
    public GLVaoLine() : base()
    {
    }

    public void SetData(GLPaintTargetInfo target, PointF pt1, PointF pt2)
    {
        SetTarget(target);
        SetBuffers(new float[]
        {
            X(pt1.X), Y(pt1.Y), 0f,
            X(pt2.X), Y(pt2.Y), 0f,
        }, SequentialIndices(2));
    }
}
