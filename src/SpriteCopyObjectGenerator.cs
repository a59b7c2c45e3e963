using System.Linq;

namespace SpriteEditor;

/// <summary>
/// Reads a sprite copy out of IntermediateData.
/// </summary>
internal static class SpriteCopyObjectGenerator {
    /// <summary>
    /// Null when the data is not a sprite copy or holds no sprite.
    /// </summary>
    public static SpriteCopyObject? Generate(IntermediateData med) {
        if (med.FormatType != IntermediateDataFormatType.SpriteCopy || med.Sprites.Sprites.Count == 0) {
            return null;
        }
        var sprites = med.Sprites.Sprites.Select(x => new CanvasSpriteFrame() {
            Location = x.Location,
            RootLayerID = x.RootLayerID,
        }).ToArray();
        return new SpriteCopyObject(med.Sprites.Size, sprites);
    }
}
