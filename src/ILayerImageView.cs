/*
 * View and main textures, with UpdatedRect and ClearUpdatedRect for tracking the changed region.
 */
using System.Drawing;

namespace SpriteEditor;

internal interface ILayerImageView {
    event Action<Rectangle> EvUpdatedRectAdded;

    IReadOnlyGLTexture32 Texture { get; }
    IReadOnlyGLTexture32 MainTexture { get; }
    Rectangle UpdatedRect { get; }
    void ClearUpdatedRect();
}
