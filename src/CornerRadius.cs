namespace SpriteEditor;

/// <summary>
/// The radius shared by the four corners of a rounded rectangle, in pixels.
/// </summary>
internal readonly struct CornerRadius {
    public readonly float Radius;

    public CornerRadius(float radius) {
        Radius = radius;
    }
}
