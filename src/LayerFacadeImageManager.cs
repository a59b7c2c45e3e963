namespace SpriteEditor.LayerFacade;

/// <summary>
/// The 32-bit picture a layer builds of itself (a root: the whole canvas; a folder: its contents).
/// </summary>
internal class LayerFacadeImageManager : IDisposable
{
    private GLTexture32 viewTexture;

    public LayerFacadeImageManager(Size size)
    {
        viewTexture = new GLTexture32(size);
    }

    public IReadOnlyGLTexture32 ViewTexture => viewTexture;

    internal GLTexture32 Texture => viewTexture;

    /// <summary>
    /// Replaces the texture with a blank one of the new size.
    /// </summary>
    public void Resize(Size size)
    {
        viewTexture.Dispose();
        viewTexture = new GLTexture32(size);
    }

    public void Dispose()
    {
        viewTexture.Dispose();
    }
}
