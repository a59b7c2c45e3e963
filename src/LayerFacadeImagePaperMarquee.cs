namespace SpriteEditor.LayerFacade;

/// <summary>
/// The pixels a paper has lifted into the marquee. While attached they float above the paper at
/// Location, cut out by the canvas marquee mask, until they are landed or dropped.
/// </summary>
internal class LayerFacadeImagePaperMarquee : IDisposable
{
    public bool IsAttached => Texture != null;

    public GLTexture8? Texture { get; private set; }

    public Point Location { get; private set; }

    /// <summary>
    /// Takes ownership of texture.
    /// </summary>
    public void Attach(GLTexture8 texture, Point location)
    {
        Texture?.Dispose();
        Texture = texture;
        Location = location;
    }

    /// <summary>
    /// Gives up the floating pixels without disposing them; the caller owns the returned texture.
    /// </summary>
    public GLTexture8? Detach()
    {
        var t = Texture;
        Texture = null;
        return t;
    }

    /// <summary>
    /// The part of mask the floating pixels cover in transparent mode: mask less their pixels of
    /// index 0. The caller owns the returned texture.
    /// </summary>
    public GLTexture8 CreateOpaqueMask(IReadOnlyGLTexture8 mask)
    {
        var result = mask.Clone();
        var rect = new Rectangle(Point.Empty, mask.Size);
        GLPaint.SaveTarget("_layer_marquee");
        GLPaint.SetTarget8(result);
        GLPaint.FillMaskWithSpecificColor8To8(Texture!, rect, rect, 0, 0);
        GLPaint.RestoreTarget("_layer_marquee");
        return result;
    }

    public void SetLocation(Point location)
    {
        Location = location;
    }

    public void Dispose()
    {
        Texture?.Dispose();
        Texture = null;
    }
}
