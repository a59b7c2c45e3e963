namespace SpriteEditor;

/// <summary>
/// How a ColorSlider fills its gradation: Color0 blends the two given colours, ARGB is a channel
/// gradation.
/// </summary>
internal enum ColorType
{
    Color0,
    ARGB,
}
