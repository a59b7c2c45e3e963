namespace SpriteEditor;

/// <summary>
/// Radius of the rounded corners of a control, the same at all four corners. Zero gives square
/// corners.
/// </summary>
internal readonly struct CornerRadius
{
    public float Radius { get; }

    public CornerRadius(float radius)
    {
        Radius = radius;
    }
}
