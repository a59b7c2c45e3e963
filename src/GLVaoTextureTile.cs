namespace SpriteEditor;

/// <summary>
/// A quad over viewport whose texture coordinates put the whole texture (0..1) on distRect.
/// Outside distRect they run past 0..1: a texture with Repeat wrapping tiles the viewport, and a
/// shader can tell the area outside distRect by the range.
/// </summary>
internal class GLVaoTextureTile : GLVao
{
    public GLVaoTextureTile() : base(2)
    {
    }

    public void SetData(GLPaintTargetInfo target, Rectangle viewport, RectangleF distRect, bool flipH, bool flipV)
    {
        SetTarget(target);
        float l = X(viewport.Left), r = X(viewport.Right), t = Y(viewport.Top), b = Y(viewport.Bottom);
        float u0 = (viewport.Left - distRect.Left) / distRect.Width;
        float u1 = (viewport.Right - distRect.Left) / distRect.Width;
        float v0 = (viewport.Top - distRect.Top) / distRect.Height;
        float v1 = (viewport.Bottom - distRect.Top) / distRect.Height;
        // Mirroring is about distRect, so its tile keeps its place.
        if (flipH) (u0, u1) = (1f - u0, 1f - u1);
        if (flipV) (v0, v1) = (1f - v0, 1f - v1);
        SetBuffers(new float[]
        {
            l, t, 0f, u0, v0,
            r, t, 0f, u1, v0,
            r, b, 0f, u1, v1,
            l, b, 0f, u0, v1,
        }, QuadIndices);
    }
}
