namespace SpriteEditor;

/// <summary>
/// A filled rectangle. Location 1 holds the position inside the rectangle, (0,0) at its top-left
/// corner and (1,1) at its bottom-right, for shaders that shape the area (ellipses).
/// </summary>
internal class GLVaoRectangle : GLVao
{
    public GLVaoRectangle() : base(2)
    {
    }

    public void SetData(GLPaintTargetInfo target, Rectangle rect)
    {
        SetTarget(target);
        float l = X(rect.Left), r = X(rect.Right), t = Y(rect.Top), b = Y(rect.Bottom);
        SetBuffers(new float[]
        {
            l, t, 0f, 0f, 0f,
            r, t, 0f, 1f, 0f,
            r, b, 0f, 1f, 1f,
            l, b, 0f, 0f, 1f,
        }, QuadIndices);
    }
}
