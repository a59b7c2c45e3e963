namespace SpriteEditor;

/// <summary>
/// srcRect of a source of srcSize mapped onto the quad with the four given corners (location 1:
/// texture coordinates). The quad is split along the top-left to bottom-right diagonal.
/// </summary>
internal class GLVaoTextureTransform : GLVao
{
    public GLVaoTextureTransform() : base(2)
    {
    }

    public void SetData(GLPaintTargetInfo target, Point topLeft, Point topRight, Point bottomLeft, Point bottomRight, Size srcSize, Rectangle srcRect)
    {
        SetTarget(target);
        float u0 = (float)srcRect.Left / srcSize.Width, u1 = (float)srcRect.Right / srcSize.Width;
        float v0 = (float)srcRect.Top / srcSize.Height, v1 = (float)srcRect.Bottom / srcSize.Height;
        SetBuffers(new float[]
        {
            X(topLeft.X), Y(topLeft.Y), 0f, u0, v0,
            X(topRight.X), Y(topRight.Y), 0f, u1, v0,
            X(bottomRight.X), Y(bottomRight.Y), 0f, u1, v1,
            X(bottomLeft.X), Y(bottomLeft.Y), 0f, u0, v1,
        }, QuadIndices);
    }
}
