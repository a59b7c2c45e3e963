/*
 * Public and marked Serializable; Small is the zero default.
 */
namespace SpriteEditor;

[Serializable]
public enum SpriteThumbnailSizeType {
    Small,
    Medium,
    Large,
}
