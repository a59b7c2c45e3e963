using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Copied sprites ready to paste: their shared size and their places.
/// </summary>
internal class SpriteCopyObject {
    public Size Size { get; }
    /// <summary>
    /// New sprite frames; a RootLayerID of -1 binds them to the current root when added.
    /// </summary>
    public CanvasSpriteFrame[] Sprites { get; }

    public SpriteCopyObject(Size size, CanvasSpriteFrame[] sprites) {
        this.Size = size;
        this.Sprites = sprites;
    }
}
