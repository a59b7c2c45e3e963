using System.Collections.Generic;
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// The sprites of a canvas and the size they all share.
/// </summary>
internal class IntermediateDataSpriteContainer {
    public Size Size;
    public List<IntermediateDataSprite> Sprites = new List<IntermediateDataSprite>();
}
