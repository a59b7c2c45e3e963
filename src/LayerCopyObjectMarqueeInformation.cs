using System.Collections.Generic;
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// What a layer copy pastes as a floating selection: the mask and its place, and the pixels to
/// float. AttachedTextures maps layer IDs of the canvas to their pixels when the copy goes back
/// into the canvas it came from; otherwise AttachedTextureForSingle holds the pixels for the
/// current layer. Exactly one of the two is set.
/// </summary>
internal class LayerCopyObjectMarqueeInformation {
    public IReadOnlyGLTexture8 MarqueeMask { get; }
    public Point MarqueeLocation { get; }
    public IReadOnlyDictionary<int, IReadOnlyGLTexture8>? AttachedTextures { get; }
    public IReadOnlyGLTexture8? AttachedTextureForSingle { get; }

    public LayerCopyObjectMarqueeInformation(IReadOnlyGLTexture8 marqueeMask, Point marqueeLocation, IReadOnlyDictionary<int, IReadOnlyGLTexture8>? attachedTextures, IReadOnlyGLTexture8? attachedTextureForSingle) {
        this.MarqueeMask = marqueeMask;
        this.MarqueeLocation = marqueeLocation;
        this.AttachedTextures = attachedTextures;
        this.AttachedTextureForSingle = attachedTextureForSingle;
    }
}
