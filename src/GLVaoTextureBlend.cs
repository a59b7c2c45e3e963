namespace SpriteEditor;

/// <summary>
/// A quad over dRect with two sets of texture coordinates, both already normalised: location 1
/// the source area sRect (mirrored by flipH and flipV), location 2 the area dSize of the texture
/// holding the copy of the destination, which is never mirrored.
/// </summary>
internal class GLVaoTextureBlend : GLVao
{
    public GLVaoTextureBlend() : base(2, 2)
    {
    }

    public void SetData(GLPaintTargetInfo target, Rectangle dRect, RectangleF sRect, RectangleF dSize, bool flipH, bool flipV)
    {
        SetTarget(target);
        float l = X(dRect.Left), r = X(dRect.Right), t = Y(dRect.Top), b = Y(dRect.Bottom);
        float su0 = sRect.Left, su1 = sRect.Right, sv0 = sRect.Top, sv1 = sRect.Bottom;
        if (flipH) (su0, su1) = (su1, su0);
        if (flipV) (sv0, sv1) = (sv1, sv0);
        float du0 = dSize.Left, du1 = dSize.Right, dv0 = dSize.Top, dv1 = dSize.Bottom;
        SetBuffers(new float[]
        {
            l, t, 0f, su0, sv0, du0, dv0,
            r, t, 0f, su1, sv0, du1, dv0,
            r, b, 0f, su1, sv1, du1, dv1,
            l, b, 0f, su0, sv1, du0, dv1,
        }, QuadIndices);
    }
}
