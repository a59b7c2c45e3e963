namespace SpriteEditor.LayerFacade;

/// <summary>
/// The 8-bit indexed pixels of a paper and where their top-left lies on the canvas.
/// </summary>
internal class LayerFacadeImagePaperBase : IDisposable
{
    private GLTexture8 texture;

    public LayerFacadeImagePaperBase(GLTexture8 texture, Point location)
    {
        this.texture = texture;
        Location = location;
    }

    public GLTexture8 Texture => texture;

    public Point Location { get; private set; }

    public LayerBaseImageArgs GetOriginalTexture() => new LayerBaseImageArgs(texture, Location);

    public void SetLocation(Point location)
    {
        Location = location;
    }

    /// <summary>
    /// Takes ownership of the new texture and returns the old one, which the caller now owns.
    /// </summary>
    public GLTexture8 SwapTexture(GLTexture8 newTexture)
    {
        var old = texture;
        texture = newTexture;
        return old;
    }

    public void Dispose()
    {
        texture.Dispose();
    }
}
