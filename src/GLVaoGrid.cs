namespace SpriteEditor;

/// <summary>
/// A quad over the whole target whose texture coordinates run one unit per two grid cells, so a
/// 2x2 texture with Repeat wrapping gives a checker of gridSize cells starting at the top-left.
/// </summary>
internal class GLVaoGrid : GLVao
{
    public GLVaoGrid() : base(2)
    {
    }

    public void SetData(GLPaintTargetInfo target, Size gridSize)
    {
        SetTarget(target);
        var size = target.Size;
        float u = (float)size.Width / (gridSize.Width * 2);
        float v = (float)size.Height / (gridSize.Height * 2);
        float l = X(0), r = X(size.Width), t = Y(0), b = Y(size.Height);
        SetBuffers(new float[]
        {
            l, t, 0f, 0f, 0f,
            r, t, 0f, u, 0f,
            r, b, 0f, u, v,
            l, b, 0f, 0f, v,
        }, QuadIndices);
    }
}
