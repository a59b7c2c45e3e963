/*
 * Main texture, with an event that passes the rectangles of refreshed areas.
 */
using System.Drawing;

namespace SpriteEditor;

internal interface ILayerImageMain {
    //--------Event handler--------
    event Action<Rectangle> EvRefreshedRectAdded;

    IReadOnlyGLTexture32 Texture { get; }
}
