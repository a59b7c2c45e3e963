namespace SpriteEditor;

/// <summary>
/// A reordering of the 256 palette entries: map[i] is the new index of the colour at index i.
/// The table is also kept as a 256 x 1 8-bit texture, which the remapping shader reads to move
/// every pixel's index. Needs a current GL context.
/// </summary>
internal class RearrangementObject : IDisposable
{
    private readonly GLTexture8 texture;

    public IReadOnlyGLTexture8 Texture => texture;

    public RearrangementObject(byte[] map)
    {
        // 256 bytes make one row that is already a multiple of 4, so no padding is needed.
        texture = new GLTexture8(new Size(map.Length, 1), map);
    }

    public void Dispose()
    {
        texture.Dispose();
    }
}
