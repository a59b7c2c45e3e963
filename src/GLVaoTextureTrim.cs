namespace SpriteEditor;

/// <summary>
/// A quad over distRect showing srcRect of a source of srcSize (location 1: texture coordinates).
/// The source is stretched when the sizes differ; flipH and flipV mirror it inside distRect.
/// </summary>
internal class GLVaoTextureTrim : GLVao
{
    public GLVaoTextureTrim() : base(2)
    {
    }

    public void SetData(GLPaintTargetInfo target, Rectangle distRect, Size srcSize, RectangleF srcRect, bool flipH, bool flipV)
    {
        SetTarget(target);
        float l = X(distRect.Left), r = X(distRect.Right), t = Y(distRect.Top), b = Y(distRect.Bottom);
        // Texture rows start at the top, so v grows downwards like the target pixels.
        float u0 = srcRect.Left / srcSize.Width, u1 = srcRect.Right / srcSize.Width;
        float v0 = srcRect.Top / srcSize.Height, v1 = srcRect.Bottom / srcSize.Height;
        if (flipH) (u0, u1) = (u1, u0);
        if (flipV) (v0, v1) = (v1, v0);
        SetBuffers(new float[]
        {
            l, t, 0f, u0, v0,
            r, t, 0f, u1, v0,
            r, b, 0f, u1, v1,
            l, b, 0f, u0, v1,
        }, QuadIndices);
    }
}
